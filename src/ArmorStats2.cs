/*
 * Armor equipment that adds its DEF to the player's CharacterStats armor on setup, and subtracts
 * the same DEF before unequipping.
 */
using UnityEngine;



public class ArmorStats2 : EquipmentStats
{
	[HideInInspector]
	public bool DefaultTab=true;
	
	[HideInInspector]
	public int DEF=1;
	
	public void Start()
	{
		SetUpTheEquipmentStatsAtStart();
	}
	
	public virtual void SetUpTheEquipment()
	{
		PlayerManager._Player.GetComponent<CharacterStats>().SetUpArmor(DEF);
	}
	
	public virtual void UnequipDefaultStats()
	{
		PlayerManager._Player.GetComponent<CharacterStats>().SetUpArmor(-DEF);
		Unequip();
	}
	
	
}
