using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// On the CharacterCanvas of every game scene: the character screen's gold and gem counters and
/// the bag unlock granted by a bag purchase.
/// </summary>
public class CharacterUI : MonoBehaviour
{
	public Text TotalGoldText;
	public Text TotalGemsText;

	static CharacterUI instance;

	public static CharacterUI _instance
	{
		get { return instance; }
		set { instance = value; }
	}

	void Awake()
	{
		// Set before any purchase can arrive.
		_instance = this;
	}

	public void UpdateGoldText()
	{
		TotalGoldText.DOKill();
		int current = PlayerManager._Player.GetComponent<InventorySystem>().GetGold();
		// With "#,#", zero formats as an empty string, so 0 is written out directly.
		if (current != 0)
			TotalGoldText.DOText(current.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture), 0.5f, true, ScrambleMode.Custom, "123456789");
		else
			TotalGoldText.text = "0";
	}

	public void UpdateGemsText()
	{
		int current = PlayerManager._Player.GetComponent<InventorySystem>().GetGems();
		if (current != 0)
			TotalGemsText.text = current.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
		else
			TotalGemsText.text = "0";
	}

	/// <summary>
	/// Buys the current character's next bag; the first two come free, so the first bought is bag 1.
	/// </summary>
	public void BuyBag()
	{
		InAppPurchases.buyItem("com.valmeria.hcbag" + (GameSettings._BagsOwned - 1) + "_char" + GameSettings._CurrentCharacterSlot);
	}

	/// <summary>
	/// One more bag (ten more slots) for the current character; GameSettings reads the key back.
	/// </summary>
	public void UnlockABag()
	{
		GameSettings._BagsOwned++;
		PlayerPrefsElite.SetInt("CHARACTER" + GameSettings._CurrentCharacterSlot + "_BagsUnlocked", GameSettings._BagsOwned);
		MSGSystem._instance.DisplayMSG("New Bag Unlocked! " + GameSettings._BagsOwned * 10 + " Inventory Slots", 3f, Color.green);
	}
}
