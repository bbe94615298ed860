/*
 * Adds a weapon's minimum and maximum damage to the shared equipment data.
 */
using UnityEngine;

public class WeaponStats : EquipmentStats
{
	public int Min_DMG;
	public int Max_DMG;
}
