using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every equipable item prefab (ArmorStats2, WeaponStats): shop data, requirements and the
/// extra attributes and stats the item gives while worn.
/// </summary>
public class EquipmentStats : MonoBehaviour
{
	// Indexes the rarity colour arrays of InventoryUIManager and TownUI, so the order is fixed.
	public enum TypeOfEquipment { Normal, Rare, Magic, Unique, Legendary }
	// Shop tab order; also the index into InventorySystem.CurrentlyEquipedList.
	public enum EquipmentType { Weapon, OffHand, Armor, Helmet, Shoulder }

	public string Name;
	public Sprite IconUISprite;
	public TypeOfEquipment currentTypeOfEquipment;
	public EquipmentType equipmentType;
	public int RequiredLevel;
	public CharacterStats.CharacterClass RequiredCharacterClass;
	public int GoldValue;
	public int GemValue;

	// Extra attributes
	public int STR, DEX, INT, VIT, WIS;
	// Extra stats, in the order of CharacterStats.AdditionalEquipmentStats
	public int MaxHP, MaxMP, MeleeDMG, RangeDMG, MagicalDMG, SkillPower, Evasion, Defence, CriticalHitChance, CriticalHitDMG, Accuracy, ManaRegen;

	[System.NonSerialized]
	public Dictionary<string, int> AdditionalAttributes = new Dictionary<string, int>();
	[System.NonSerialized]
	public Dictionary<string, int> AdditionalStats = new Dictionary<string, int>();

	public int GetGoldValue() { return GoldValue; }
	public int GetGemValue() { return GemValue; }
	// Selling gives half the gold price, rounded down.
	public int GetGoldValueSell() { return GoldValue / 2; }

	/// <summary>
	/// Rebuilds both dictionaries (display name to value, in declared order); safe to call again.
	/// </summary>
	public void DictionarySetUp()
	{
		AdditionalAttributes.Clear();
		AdditionalAttributes.Add("STR", STR);
		AdditionalAttributes.Add("DEX", DEX);
		AdditionalAttributes.Add("INT", INT);
		AdditionalAttributes.Add("VIT", VIT);
		AdditionalAttributes.Add("WIS", WIS);
		AdditionalStats.Clear();
		AdditionalStats.Add("Max HP", MaxHP);
		AdditionalStats.Add("Max MP", MaxMP);
		AdditionalStats.Add("Melee DMG", MeleeDMG);
		AdditionalStats.Add("Range DMG", RangeDMG);
		AdditionalStats.Add("Magical DMG", MagicalDMG);
		AdditionalStats.Add("Skill Power", SkillPower);
		AdditionalStats.Add("Evasion", Evasion);
		AdditionalStats.Add("Defence", Defence);
		AdditionalStats.Add("Crit Chance", CriticalHitChance);
		AdditionalStats.Add("Crit DMG", CriticalHitDMG);
		AdditionalStats.Add("Accuracy", Accuracy);
		AdditionalStats.Add("Mana Regen", ManaRegen);
	}

	/// <summary>
	/// Adds this item's extra attributes and stats to the hero (sign 1), or takes them off (sign -1).
	/// </summary>
	void ApplyToHero(int sign)
	{
		CharacterStats stats = PlayerManager._Player.GetComponent<CharacterStats>();
		stats.AdditionalEquipmentAttributes(sign * STR, sign * DEX, sign * INT, sign * VIT, sign * WIS);
		stats.AdditionalEquipmentStats(sign * MaxHP, sign * MaxMP, sign * MeleeDMG, sign * RangeDMG, sign * MagicalDMG, sign * SkillPower,
			sign * Evasion, sign * Defence, sign * CriticalHitChance, sign * CriticalHitDMG, sign * Accuracy, sign * ManaRegen);
	}

	public void SetUpTheEquipmentStatsAtStart()
	{
		ApplyToHero(1);
	}

	public void Unequip()
	{
		ApplyToHero(-1);
	}
}
