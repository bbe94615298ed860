/*
 * Turns a trigger volume into a pickup: when an object tagged Player enters, it rolls a potency
 * from the range for the current difficulty and applies it as health, mana, experience, gold or an
 * inventory item, with a notification and a sound. Start tints and plays the child particle system
 * by the linked item's rarity and caches the difficulty that OnTriggerEnter later uses as a list
 * index. The pickup object is destroyed after use unless the inventory was full.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPickUp : MonoBehaviour 
{
	// Keep value Global so Inspector can show value
	public bool showItemPickUpTab = false ;
	public bool showDifficultyTab = false ;

	/// <summary>
	/// Copied from GameSettings._Difficulty in Start and used to index PotencyMinMax, so that list
	/// needs an entry for each difficulty in play.
	/// </summary>
	[HideInInspector]
	public int CurrentGameDifficulty; // 0 : Normal
									  // 1 : Hard
									  // 2 : Very Hard
									  // 3 : Insane

	public enum TypeOfPickUp
	{
		HealthRestore, // Health Orb
		ManaRestore,  // Mana Orb
		ExpGain,	 // Adds EXP 
		Gold,		 // Adds Gold
		AddToInventory		
	}
	public TypeOfPickUp typeOfPickUp = TypeOfPickUp.HealthRestore;

	public GameObject ParticlePickUp ;

	/// <summary>
	/// One (min, max) pair per difficulty; x and y are truncated to int before the roll.
	/// </summary>
	public List<Vector2> PotencyMinMax = new List<Vector2> ();

	/// <summary>
	/// Prefab handed to the inventory for AddToInventory; when set it must carry EquipmentStats,
	/// which Start and the item-found notification both read.
	/// </summary>
	public GameObject ItemObject ;

	/// <summary>
	/// This grey stays in use for any equipment type not matched in Start, and it colours the
	/// item-found notification.
	/// </summary>
	Color EquipmentColor = new Color (0.5f,0.5f,0.5f);

	void Start()
	{
		// Pickups without an item skip tinting, so their child particle system is left as it is.
		if (ItemObject != null) 
		{
			EquipmentStats.TypeOfEquipment EquipType = ItemObject.GetComponent<EquipmentStats>().currentTypeOfEquipment;
			
			// Each matched rarity sets the colour, starts the particle system on child 0 and gives
			// it that start colour, so the first child must have a ParticleSystem.
			if(EquipType == EquipmentStats.TypeOfEquipment.Rare)
			{
				EquipmentColor = Color.green;
				transform.GetChild(0).particleSystem.Play();
				transform.GetChild(0).particleSystem.startColor = EquipmentColor;
			}
			if(EquipType == EquipmentStats.TypeOfEquipment.Magic)
			{
				EquipmentColor = Color.blue;
				transform.GetChild(0).particleSystem.Play();
				transform.GetChild(0).particleSystem.startColor = EquipmentColor;
			}
			if(EquipType == EquipmentStats.TypeOfEquipment.Unique)
			{
				EquipmentColor = new Color(1.0f,0,1.0f);
				transform.GetChild(0).particleSystem.Play();
				transform.GetChild(0).particleSystem.startColor = EquipmentColor;
			}
			if(EquipType == EquipmentStats.TypeOfEquipment.Legendary)
			{
				EquipmentColor = new Color(1.0f,0.4f,0);
				transform.GetChild(0).particleSystem.Play();
				transform.GetChild(0).particleSystem.startColor = EquipmentColor;
			}
		}


		CurrentGameDifficulty = GameSettings._Difficulty ;
	}

	void AddParticle()
	{
		// Nothing is spawned when no effect prefab is assigned.
		if (ParticlePickUp) 
		{
			GameObject TempParticle = Instantiate (ParticlePickUp) as GameObject;
			// Parenting to the player's particle anchor and zeroing the local position makes the
			// effect play at and follow the player instead of staying at the pickup.
			TempParticle.transform.SetParent (PlayerManager._CenterParticlePlayer.transform);
			TempParticle.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Changed only by the AddToInventory case; true leaves the pickup in the world so it can be
	/// collected again later.
	/// </summary>
	private bool dontDestroy = false ;

	void OnTriggerEnter(Collider other)
	{
		// If the player collides with us
		if (other.CompareTag ("Player"))
		{
			// Random.Range with int arguments excludes the maximum, so a pair of (10, 20) yields
			// 10 to 19; the float therefore always holds a whole number, which keeps the
			// notification text free of decimals.
			float randomNumber = Random.Range((int)PotencyMinMax[CurrentGameDifficulty].x,(int)PotencyMinMax[CurrentGameDifficulty].y);

			switch (typeOfPickUp)
			{
				// HP Restore
				case TypeOfPickUp.HealthRestore :
				{
					// Play PickUp Sound
					PlayerManager._Player.GetComponent<InventorySystem>().PlayOrbPickUpSound();

					NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer,
					                                             randomNumber.ToString()+"HP",
					                                             other.gameObject.transform,
					                                             Color.green,
					                                             0.5f);
					
					// The stats change goes to the colliding object, while the sound is played
					// through PlayerManager._Player.
					other.gameObject.GetComponent<CharacterStats>().RestoreHP((int)randomNumber);

					AddParticle();
					break;
				}
				
				// MP Restore
				case TypeOfPickUp.ManaRestore :
				{
					// Play PickUp Sound
					PlayerManager._Player.GetComponent<InventorySystem>().PlayOrbPickUpSound();

					NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer,
					                                             randomNumber.ToString()+"MP",
					                                             other.gameObject.transform,
					                                             new Color(0,0.56f,1.0f),
					                                             0.5f);
					
					other.gameObject.GetComponent<CharacterStats>().RestoreMP((int)randomNumber);

					AddParticle();
					break;
				}

				// Experience Point
				case TypeOfPickUp.ExpGain :
				{
					// Play PickUp Sound
					PlayerManager._Player.GetComponent<InventorySystem>().PlayOrbPickUpSound();
					
					NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer,
					                                             randomNumber.ToString()+"XP",
					                                             other.gameObject.transform,
					                                             Color.yellow,
					                                             0.5f);
					
					other.gameObject.GetComponent<CharacterStatus>().ApplayEXP((int)randomNumber);

					AddParticle();
					break;
				}

				// Gold is added through the player's InventorySystem and, unlike the three orb
				// cases, spawns no particle effect.
				case TypeOfPickUp.Gold :
				{
					// Play PickUp Sound
					PlayerManager._Player.GetComponent<InventorySystem>().PlayGoldPickUpSound();
						
					NotificationManager.instance.AddNotification(NotificationManager.NotificationType.AddGold,
					                                             randomNumber.ToString()+" Gold!",
					                                             other.gameObject.transform,
					                                             Color.yellow,
					                                             3.0f);

					PlayerManager._Player.GetComponent<InventorySystem>().AddGold((int)randomNumber);
						
					
					break;
				}

				// The full test allows ten items per bag: with 2 bags it reads 19 < count, which
				// is true once the list holds 20 items, so the 21st pickup is refused.
				case TypeOfPickUp.AddToInventory :
				{
					// Check if inventory is full before adding items
					if(GameSettings._BagsOwned * 10 - 1 < PlayerManager._Player.GetComponent<InventorySystem>().GetInventoryList().Count)
					{
						// The warning is anchored to the pickup itself rather than to the player.
						NotificationManager.instance.AddNotification(NotificationManager.NotificationType.DamagePlayer,
						                                             "Inventory Full",
						                                             transform,
						                                             Color.red,
						                                             0.5f);
						dontDestroy = true ;

					}
					else
					{
						// Play PickUp Sound
						PlayerManager._Player.GetComponent<InventorySystem>().PlayItemPickUpSound();
						
						dontDestroy = false ;
						// Uses the rarity colour chosen in Start.
						NotificationManager.instance.AddNotification(NotificationManager.NotificationType.ItemFound,
						                                             ItemObject.GetComponent<EquipmentStats>().Name,
						                                             other.gameObject.transform,
						                                             EquipmentColor,
						                                             2.0f);
						
						// Add Item To List
						PlayerManager._Player.GetComponent<InventorySystem>().AddItemToInventorySave(ItemObject);
					


					}
					break;
				}


				
				default : break ;


			}
			
			// Remove Obbject
			if(dontDestroy == false)
			{
				// Reached for every pickup type; only a full inventory skips it.
				Destroy(gameObject);
			}
			
		}// End of if player collision

	}// End of OnTriggerEnter

}// End of Class
