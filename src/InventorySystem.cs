using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the hero: gold, gems, the bag items and the equipped items of the current character slot,
/// plus the pickup sounds. Items are saved by prefab name and found again in AllEquipableItems.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class InventorySystem : MonoBehaviour
{
	public InventoryList AllEquipableItems;
	public AudioClip OrbPickUpSound;
	public AudioClip GoldPickUpSound;
	public AudioClip ItemPickUpSound;

	// One entry per EquipmentStats.EquipmentType; an empty slot holds the catalogue's "MISSING" item.
	[HideInInspector]
	public List<GameObject> CurrentlyEquipedList = new List<GameObject>();

	private List<GameObject> InventoryItems = new List<GameObject>();
	private int Gold;
	private int Gems;
	private int slot;

	// Loaded in Start, as CharacterStats loads the same slot.
	void Start()
	{
		slot = GameSettings._CurrentCharacterSlot;
		if (!PlayerPrefsElite.VerifyInt("CHARACTER" + slot + "_TotalGold") || !PlayerPrefsElite.VerifyInt("CHARACTER" + slot + "_TotalGems"))
		{
			GameSettings.CheatingDetected();
		}
		Gold = PlayerPrefs.GetInt("CHARACTER" + slot + "_TotalGold");
		Gems = PlayerPrefs.GetInt("CHARACTER" + slot + "_TotalGems");

		foreach (string itemName in PlayerPrefsElite.GetStringArray("InventoryItemList_Slot" + slot))
		{
			GameObject item = FindItem(itemName);
			if (item != null)
				InventoryItems.Add(item);
		}
		CurrentlyEquipedList.Clear();
		foreach (string itemName in PlayerPrefsElite.GetStringArray("CurrentlyEquipedList_Slot" + slot))
		{
			CurrentlyEquipedList.Add(FindItem(itemName));
		}
	}

	/// <summary>
	/// The saved name "null" stands for the empty-slot item, whose Name is "MISSING".
	/// </summary>
	GameObject FindItem(string itemName)
	{
		return AllEquipableItems.ListOfAllEquipableItems.Find(g => itemName == "null" ? g.GetComponent<EquipmentStats>().Name == "MISSING" : g.name == itemName);
	}

	public int GetGold() { return Gold; }
	public int GetGems() { return Gems; }

	public void AddGold(int amount) { SetGold(Gold + amount); }
	public void RemoveGold(int amount) { SetGold(Gold - amount); }
	public void AddGems(int amount) { SetGems(Gems + amount); }
	public void RemoveGems(int amount) { SetGems(Gems - amount); }

	void SetGold(int value)
	{
		Gold = Mathf.Max(0, value);
		PlayerPrefsElite.SetInt("CHARACTER" + slot + "_TotalGold", Gold);
	}

	void SetGems(int value)
	{
		Gems = Mathf.Max(0, value);
		PlayerPrefsElite.SetInt("CHARACTER" + slot + "_TotalGems", Gems);
	}

	public List<GameObject> GetInventoryList() { return InventoryItems; }

	// Ten slots per bag, the same rule as ItemPickUp.
	public bool isInventoryFull() { return InventoryItems.Count >= GameSettings._BagsOwned * 10; }

	public void AddItemToInventorySave(GameObject itemPrefab)
	{
		InventoryItems.Add(itemPrefab);
		SaveInventory();
	}

	// Does not save; the caller saves.
	public void RemoveItemAt(int index) { InventoryItems.RemoveAt(index); }

	public void RemoveAllItemsFromInventory()
	{
		InventoryItems.Clear();
		SaveInventory();
	}

	public void SaveInventory()
	{
		PlayerPrefsElite.SetStringArray("InventoryItemList_Slot" + slot, InventoryItems.ConvertAll(g => g.name).ToArray());
	}

	public int GetTotalGearSellWorth()
	{
		int total = 0;
		foreach (GameObject item in InventoryItems)
			total += item.GetComponent<EquipmentStats>().GetGoldValueSell();
		return total;
	}

	public void PlayOrbPickUpSound() { PlaySound(OrbPickUpSound); }
	public void PlayGoldPickUpSound() { PlaySound(GoldPickUpSound); }
	public void PlayItemPickUpSound() { PlaySound(ItemPickUpSound); }

	void PlaySound(AudioClip clip)
	{
		if (GameSettings._Options_SFXEnabled)
			GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
