/*
 * Holds a Unity character's attributes, derived combat stats and current HP and MP, for both the
 * player and enemies. Start either loads the player's level, experience and allocated points from
 * PlayerPrefs, or picks an enemy's level by difficulty and randomly spreads extra attribute
 * points. It then calls UpdateStats to compute every derived stat and refills HP and MP. The
 * equipment stat and attribute, point allocation and buff methods each add to their own running
 * totals and then call UpdateStats, so derived values are rebuilt from the sum of all sources. HP
 * and MP change only through the Restore and Reduce methods, which refresh CharacterHUD.instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterStats : MonoBehaviour {
	public GameObject enemy;

	[HideInInspector]
	public bool isEnemy;
	/// <summary>
	/// Selects which damage stat GetDMG and GetPossibleStats use (melee, range or magical), and
	/// which weight table calculateEnemyStats rolls against.
	/// </summary>
	public enum CharacterBuildType{Strenght, Dexterity, Magic};
	public CharacterBuildType characterBuildType = CharacterBuildType.Dexterity;
	public string EnemyName = "Nameless";
	public int STR;
	public int DEX;
	public int INT;
	public int VIT;
	public int WIS;
	public enum EnemyPrefix{None, Tough, Strong, Smart, Wise, Adept, Legendary};
	/// <summary>
	/// Applied once in Start after the first refill. Any value other than None also prefixes
	/// EnemyName and multiplies attributes through IncreasePrefixBaseStats.
	/// </summary>
	public EnemyPrefix enemyPrefix;
	public int TotalArmorDefence; 
	/// <summary>
	/// One value per difficulty: GetExpGiven returns the one matching GameSettings._Difficulty 0 to
	/// 3, and 0 for any other difficulty.
	/// </summary>
	public int EXP_GivenForKillNormal;
	public int EXP_GivenForKillHard;
	public int EXP_GivenForKillVeryHard;
	public int EXP_GivenForKillUltimate; 
	
	public int Weapon_MinDMG = 1;
	public int Weapon_MaxDMG = 2;
	public bool doesShootProjectile; 
	public GameObject Projectile;
	public int HowOftenIsSpecialAttackInPercentage = 30;
	public float AttackWaitTurnSpeed = 0.5f;
	public float MovementAnimationSpeed = 1f;
	public float AttackAnimationSpeed = 1f;
	public float MovementSpeed = 0.015f;
	public float PrimaryWeaponDistance = 2f;
	public enum CharacterClass{Warrior, Archer, Mage}
	public CharacterClass characterClass = CharacterClass.Archer;

	//for BASE Stats you shuld use %
	public float BASE_PERCENTAGE_MaxHP = 1f;
	public float BASE_PERCENTAGE_MaxMP = 1f;
	public float BASE_PERCENTAGE_MeleeDMG = 1f;
	public float BASE_PERCENTAGE_RangeDMG = 1f;
	public float BASE_PERCENTAGE_MagicalDMG = 1f;
	public float BASE_PERCENTAGE_SkillPower = 1f;
	public float BASE_PERCENTAGE_Evasion = 1f;
	public float BASE_PERCENTAGE_Defence = 1f;
	public float BASE_PERCENTAGE_CryticalHitChance = 1f;
	public float BASE_PERCENTAGE_CryticalHitDMG = 1f;
	public float BASE_PERCENTAGE_Accuracy = 1f;
	public float BASE_PERCENTAGE_ManaRegen = 1f;

	//this are default int
	public int BASE_MaxHP = 20;
	public int BASE_MaxMP = 20;
	public int BASE_MeleeDMG = 5;
	public int BASE_RangeDMG = 5;
	public int BASE_MagicalDMG = 5;
	public int BASE_SkillPower = 5;
	public int BASE_Evasion = 3;
	public int BASE_Defence = 10;
	public int BASE_CryticalHitChance = 2;
	public int BASE_CryticalHitDMG = 5;
	public int Accuracy;
	public int BASE_Accuracy = 5;
	public int BASE_ManaRegen = 1;

	/// <summary>
	/// Buff totals indexed by attribute: 0 STR, 1 DEX, 2 INT, 3 VIT, 4 WIS. This order differs from
	/// the stats array used by UpdateStatsAdded and GetPossibleStats.
	/// </summary>
	int[] BUFF_Additional_Attribute = new int[5];
	/// <summary>
	/// Buff totals indexed by stat: 0 MaxHP, 1 MaxMP, 2 MeleeDMG, 3 RangeDMG, 4 MagicalDMG, 5
	/// SkillPower, 6 Evasion, 7 Defence, 8 CryticalHitChance, 9 CryticalHitDMG, 10 Accuracy, 11
	/// ManaRegen.
	/// </summary>
	int[] BUFF_Additional_Stat = new int[12];
	//The real statistics will go in here ONLY!
	public int AdditionalSTR;
	public int AdditionalDEX;
	public int AdditionalINT;
	public int AdditionalVIT;
	public int AdditionalWIS;
	/// <summary>
	/// Points the player allocated. SaveCurrentPutIntoStats persists them per character slot, and
	/// LoadStatsPointAllocation reads them back in Start.
	/// </summary>
	public int StatsPutIntoSTR;
	public int StatsPutIntoDEX;
	public int StatsPutIntoINT;
	public int StatsPutIntoVIT;
	public int StatsPutIntoWIS;
	
	/// <summary>
	/// Derived values that UpdateStats overwrites on every call. Edits made to them directly are
	/// lost at the next recompute.
	/// </summary>
	public int MaxHP;
	public int MaxMP;
	public int MeleeDMG;
	public int RangeDMG;
	public int MagicalDMG;
	public int SkillPower;
	public int Evasion;
	public int Defence;
	public int CryticalHitChance;
	public int CryticalHitDMG;
	public int ManaRegen; 

	//Additional Stat or buff of item or spell .. etc.
	public int Additional_MaxHP;
	public int Additional_MaxMP;
	public int Additional_MeleeDMG;
	public int Additional_RangeDMG;
	public int Additional_MagicalDMG;
	public int Additional_SkillPower;
	public int Additional_Evasion;
	public int Additional_Defence;
	public int Additional_CryticalHitChance;
	public int Additional_CryticalHitDMG;
	public int Additional_Accuracy;
	public int Additional_ManaRegen;


	/// <summary>
	/// Kept private so every change passes through the Restore and Reduce methods, which clamp the
	/// value and refresh the HUD.
	/// </summary>
	private int HP;
	private int MP;
	public int Level;
	public int EXP;
	public int MaxEXP;  
	
	public int StatusPoints;
	public int SkillPoints;
	//for EnemY
	public int LevelNormal;
	public int LevelHard;
	public int LevelVeryHard;
	public int LevelUltimate;

	//for EDITOR ONLY
	[HideInInspector]
	public bool showGeneralTab = true;
	[HideInInspector]
	public bool showStatsTab = true;
	[HideInInspector]
	public bool showEnemyTab = true;
	[HideInInspector]
	public bool showBaseStats = true;
	//use it for changing stats in inspecturtor view during the 
	[HideInInspector]
	public bool actualStatsInGame__DONTEDIT = true;
	[HideInInspector]
	public bool damageBetweenPlayerAndEnemy = true;

	
	/// <summary>
	/// Gets the total cost for respawn.
	/// </summary>
	/// <returns>The total cost for respawn.</returns>
	public int GetTotalCostForRespawn()
	{
		// Scales linearly with level; for example, level 7 costs 700.
		return Level * 100;
	}

	/// <summary>
	/// Gets the HP.
	/// </summary>
	/// <returns>The HP.</returns>
	public int GetHP()
	{
		return HP;
	}

	/// <summary>
	/// Gets the MP.
	/// </summary>
	/// <returns>The MP.</returns>
	public int GetMP()
	{
		return MP;
	}

	/// <summary>
	/// Restores the HP.
	/// </summary>
	/// <param name="HP_Added">HP_ added.</param>
	public void RestoreHP(int HP_Added)
	{
		// Clamps to MaxHP. With HP 40, MaxHP 47 and 10 added, the sum 50 reaches the cap, so HP
		// becomes 47.
		if(HP + HP_Added >= MaxHP){
			HP = MaxHP;
		}else{
			HP += HP_Added;
		}
		// The player health bar is refreshed even when an enemy heals. The enemy bar below is
		// refreshed in addition, using EnemyName and the clamped HP.
		CharacterHUD.instance.UpdateHealthUI();
		
		if(isEnemy){
			CharacterHUD.instance.UpdateEnemyHealthUI(EnemyName, GetHP(), MaxHP);
		}
	}

	/// <summary>
	/// Restores all MP.
	/// </summary>
	public void RestoreAllMP()
	{
		// Needs CharacterHUD.instance to exist, as every HP and MP change here does.
		MP = MaxMP;
		CharacterHUD.instance.UpdateManaUI();
	}
	public void RestoreAllHP()
	{
		HP = MaxHP;
		CharacterHUD.instance.UpdateHealthUI();
	}

	/// <summary>
	/// Restores the MP.
	/// </summary>
	/// <param name="MP_Added">MP_ added.</param>
	public void RestoreMP(int MP_Added)
	{
		// Clamps to MaxMP the same way RestoreHP clamps to MaxHP, but only the mana UI is
		// refreshed, with no enemy-specific update.
		if(MP + MP_Added >= MaxMP){
			MP = MaxMP;
		}else{
			MP += MP_Added;
		}
		CharacterHUD.instance.UpdateManaUI();
	}

	/// <summary>
	/// Reduces the HP.
	/// </summary>
	/// <param name="HP_Used">HP_ used.</param>
	public bool ReduceHP(int HP_Used)
	{
		// Reaching 0 calls Dead, which needs a CharacterStatus on the same object.
		if(HP - HP_Used > 0){
			HP -=HP_Used;
			CharacterHUD.instance.UpdateHealthUI();
			return true;
		}else{

			// Clamped to 0 rather than going negative, so GetHP never reports a value below zero
			// after a killing blow.
			HP = 0;
			CharacterHUD.instance.UpdateHealthUI();
			CharacterStatus cs = gameObject.GetComponent<CharacterStatus>();
			cs.Dead();
			return false;
		}
	}
	
	/// <summary>
	/// Reduces the MP.
	/// </summary>
	/// <param name="MP_Used">MP_ used.</param>
	public bool ReduceMP(int MP_Used)
	{
		// Spending down to exactly 0 is allowed. If MP is too low, MP and the HUD are left
		// untouched and false is returned, so callers can refuse the action.
		if(MP - MP_Used >= 0){
			MP -= MP_Used;
			CharacterHUD.instance.UpdateManaUI();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the weapon minimum DMG.
	/// </summary>
	/// <returns>The weapon minimum DMG.</returns>
	public int GetWeaponMinDMG()
	{
		return Weapon_MinDMG;
	}

	/// <summary>
	/// Gets the weapon max DMG.
	/// </summary>
	/// <returns>The weapon max DMG.</returns>
	public int GetWeaponMaxDMG()
	{
		return Weapon_MaxDMG;
	}

	/// <summary>
	/// Gets the DM.
	/// </summary>
	/// <returns>The DM.</returns>
	public int GetDMG()
	{
		// Starts from the derived damage stat matching the build type. characterBuildType always
		// matches one of the three ifs, so dmg is always set.
		int dmg = 0;


		if(characterBuildType == CharacterBuildType.Strenght)
		{
			dmg = MeleeDMG;
		}
		if(characterBuildType == CharacterBuildType.Dexterity)
		{
			dmg = RangeDMG;
		}
		if(characterBuildType == CharacterBuildType.Magic)
		{
			dmg = MagicalDMG;
		}



		if(isEnemy == true){
			switch(GameSettings._Difficulty){
			case 0:
				// Unity's integer Random.Range excludes its upper bound, so adding 1 gives a roll
				// from dmg+Min+1 to dmg+Max. For example, dmg 10 with weapon 1 to 2 always rolls
				// 11, plus 1 is 12, times 0.8 gives 9.
				return (int)((Random.Range(dmg + Weapon_MinDMG, dmg + Weapon_MaxDMG) +1) * .8f);
			case 1:
				return (int)((Random.Range(dmg+Weapon_MinDMG, dmg+Weapon_MaxDMG)+1) * .9f);
			case 2:
				return (Random.Range(dmg+Weapon_MinDMG, dmg+Weapon_MaxDMG)+1);
			case 3:
				return (int)((Random.Range(dmg+Weapon_MinDMG, dmg+Weapon_MaxDMG)+1) * 1.1f);
			}
		}
		// Reached by the player and by enemies whose difficulty is outside 0 to 3. It applies the
		// same 0.8 factor as difficulty 0.
		return (int)((Random.Range(dmg + Weapon_MinDMG, dmg + Weapon_MaxDMG) + 1) * .8f);
	}

	/// <summary>
	/// Gets the skill DMG Ratio.
	/// </summary>
	/// <returns>The skill DMG multiplier.</returns>
	/// <param name="SkillDamage">Skill damage.</param>
	public float GetSkillDMGMultiplier(float SkillDamage)
	{
		// Scales the skill's base damage by SkillPower in tenths. SkillPower 20 with SkillDamage
		// 1.5 gives 1.5 × 2 = 3.0.
		return SkillDamage * (SkillPower/10f);
	}

	/// <summary>
	/// Gets the skill DMG Ratio.
	/// </summary>
	/// <returns>The skill DMG multiplier.</returns>
	public float GetSkillDMGMultiplierEnemy()
	{
		// Does not take a skill value; it returns SkillPower × 1.5, so SkillPower 12 gives 18.
		return SkillPower * 1.5f;
	}


	/// <summary>
	/// Gets the exp given.
	/// </summary>
	/// <returns>The exp given.</returns>
	public int GetExpGiven()
	{
		switch(GameSettings._Difficulty)
		{
		case 0:
			return EXP_GivenForKillNormal;
		case 1:
			return EXP_GivenForKillHard;
		case 2:
			return EXP_GivenForKillVeryHard;
		case 3:
			return EXP_GivenForKillUltimate;
		default:
			return 0;
		}
	}

	//Equipment Information

	
	/// <summary>
	/// Sets up weapon.
	/// </summary>
	/// <param name="minDMG">Minimum DM.</param>
	/// <param name="maxDMG">Max DM.</param>
	public void SetUpWeapon(int minDMG, int maxDMG)
	{
		// Replaces rather than adds, unlike SetUpArmor. GetDMG reads these values on its next
		// call, and UpdateStats does not need to run.
		Weapon_MinDMG = minDMG;
		Weapon_MaxDMG = maxDMG;
	}

	
	/// <summary>
	/// Sets up armor.
	/// </summary>
	/// <param name="ArmorDefence">Armor defence.</param>
	public void SetUpArmor(int ArmorDefence)
	{
		// Accumulates, so removing an armor piece means passing its negative value.
		TotalArmorDefence += ArmorDefence;
	}

	
	/// <summary>
	/// Adds the additional equipment stats.
	/// </summary>
	/// <param name="_Additional_MaxHP">Additional_ max HP.</param>
	/// <param name="_Additional_MaxMP">Additional_ max MP.</param>
	/// <param name="_Additional_MeleeDMG">Additional_ melee DM.</param>
	/// <param name="_Additional_RangeDMG">Additional_ range DM.</param>
	/// <param name="_Additional_MagicalDMG">Additional_ magical DM.</param>
	/// <param name="_Additional_SkillPower">Additional_ skill power.</param>
	/// <param name="_Additional_Evasion">Additional_ evasion.</param>
	/// <param name="_Additional_Defence">Additional_ defence.</param>
	/// <param name="_Additional_CryticalHitChance">Additional_ critical hit chance.</param>
	/// <param name="_Additional_CryticalHitDMG">Additional_ critical hit DM.</param>
	/// <param name="_Additional_Accuracy">Additional_ accuracy.</param>
	/// <param name="_Additional_ManaRegen">Additional_ mana regen.</param>
	public void AdditionalEquipmentStats(
		int _Additional_MaxHP,
		int _Additional_MaxMP,
		int _Additional_MeleeDMG,
		int _Additional_RangeDMG,
		int _Additional_MagicalDMG,
		int _Additional_SkillPower,
		int _Additional_Evasion,
		int _Additional_Defence,
		int _Additional_CryticalHitChance,
		int _Additional_CryticalHitDMG,
		int _Additional_Accuracy,
		int _Additional_ManaRegen
		)
	{
		// Each bonus is added to a running total, so unequipping is done by passing the same
		// values negated. UpdateStats then rebuilds the derived stats from the new totals.
		Additional_MaxHP += _Additional_MaxHP;
		Additional_MaxMP += _Additional_MaxMP;
		Additional_MeleeDMG += _Additional_MeleeDMG;
		Additional_RangeDMG += _Additional_RangeDMG;
		Additional_MagicalDMG += _Additional_MagicalDMG;
		Additional_SkillPower += _Additional_SkillPower;
		Additional_Evasion += _Additional_Evasion;
		Additional_Defence += _Additional_Defence;
		Additional_CryticalHitChance  += _Additional_CryticalHitChance;
		Additional_CryticalHitDMG += _Additional_CryticalHitDMG;
		Additional_Accuracy += _Additional_Accuracy;
		Additional_ManaRegen += _Additional_ManaRegen;
		
		UpdateStats();
	}

	/// <summary>
	/// Adds the additional equipment attributes.
	/// </summary>
	/// <param name="AddSTR">Add STR.</param>
	/// <param name="AddDEX">Add DEX.</param>
	/// <param name="AddINT">Add INT.</param>
	/// <param name="AddVIT">Add VIT.</param>
	/// <param name="AddWIS">Add WIS.</param>
	public void AdditionalEquipmentAttributes(int AddSTR, int AddDEX, int AddINT, int AddVIT, int AddWIS)
	{
		// Accumulates equipment attributes the same way, then recomputes. This affects every
		// derived stat that reads the changed attribute.
		AdditionalSTR += AddSTR;
		AdditionalDEX += AddDEX;
		AdditionalINT += AddINT;
		AdditionalVIT += AddVIT;
		AdditionalWIS += AddWIS;
		
		UpdateStats();
	}


	/// <summary>
	/// Loads the player's stats & skill points.
	/// </summary>
	public void UpdateStatsAdded(int[] stats)
	{

		// The incoming array is ordered STR, VIT, DEX, INT, WIS, which differs from both the field
		// order and the buff attribute order.
		StatsPutIntoSTR += stats[0];
		StatsPutIntoVIT += stats[1];
		StatsPutIntoDEX += stats[2];
		StatsPutIntoINT += stats[3];
		StatsPutIntoWIS += stats[4];
		//Save current progression & update USER interface
		SaveCurrentPutIntoStats();
		
		//Update the stats
		UpdateStats();
	}

	/// <summary>
	/// Writes under keys built from the current slot, for example slot 2 gives
	/// "CHARACTER2_StatsAddedSTR". LoadStatsPointAllocation reads and verifies these same five
	/// keys.
	/// </summary>
	private void SaveCurrentPutIntoStats()
	{
		//Load current character index for saving
		int i = GameSettings._CurrentCharacterSlot;
		
		//Save stats and skills
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatusPoints", StatusPoints);
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatsAddedSTR", StatsPutIntoSTR);
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatsAddedDEX", StatsPutIntoDEX);
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatsAddedINT", StatsPutIntoINT);
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatsAddedWIS", StatsPutIntoWIS);
		PlayerPrefsElite.SetInt("CHARACTER"+i.ToString()+"_StatsAddedVIT", StatsPutIntoVIT);
		
	}

	/// <summary>
	/// Sums base, equipment and allocated points. Buffs from BUFF_Additional_Attribute are not
	/// included.
	/// </summary>
	public int GetTotalSTR()
	{
		return STR + AdditionalSTR + StatsPutIntoSTR;
	}
	public int GetTotalVIT()
	{
		return VIT + AdditionalVIT + StatsPutIntoVIT;
	}
	public int GetTotalDEX()
	{
		return DEX + AdditionalDEX + StatsPutIntoDEX;
	}
	public int GetTotalINT()
	{
		return INT + AdditionalINT + StatsPutIntoINT;
	}
	public int GetTotalWIS()
	{
		return WIS + AdditionalWIS + StatsPutIntoWIS;
	}

	/// <summary>
	/// Previews derived stats as if the extra points in stats (ordered STR, VIT, DEX, INT, WIS)
	/// were allocated, without changing any field. Index 0 is MaxHP, 1 MaxMP, 2 the build's damage,
	/// 3 SkillPower, 4 Evasion, 5 Defence, 6 crit chance, 7 crit damage, 8 Accuracy, 9 ManaRegen.
	/// Buffs and enemy difficulty multipliers are left out.
	/// </summary>
	public int[] GetPossibleStats(int[] stats)
	{
		//Update the stats
		int[] possibleStats = new int[10];

		//Just return the Updated stats
		//health Calculation
		possibleStats[0] = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + stats[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + stats[1] + AdditionalVIT) * 10) + Additional_MaxHP) * BASE_PERCENTAGE_MaxHP);
		
		//Mana Calculation
		possibleStats[1] = (int)((BASE_MaxMP + Level * 5  + ((INT + StatsPutIntoINT + stats[3] + AdditionalINT) /2 + (WIS + StatsPutIntoWIS + stats[4] + AdditionalWIS) * 10) + Additional_MaxMP) * BASE_PERCENTAGE_MaxMP);

		
		//Melee/Range/Magical DMG Calculation
		if(characterBuildType == CharacterBuildType.Strenght)
		{
			possibleStats[2] = (int)((BASE_MeleeDMG + (STR + StatsPutIntoSTR + stats[0] + AdditionalSTR) *2 + Additional_MeleeDMG) * BASE_PERCENTAGE_MeleeDMG);
		}
		
		else if(characterBuildType == CharacterBuildType.Dexterity)
		{
			possibleStats[2] = (int)((BASE_RangeDMG + (DEX + StatsPutIntoDEX + stats[2] + AdditionalDEX) *2 + Additional_RangeDMG) * BASE_PERCENTAGE_RangeDMG);
		}
		
		else if(characterBuildType == CharacterBuildType.Magic)
		{
			possibleStats[2] = (int)((BASE_MagicalDMG + (INT + StatsPutIntoINT + stats[3] + AdditionalINT) *2 + Additional_MagicalDMG) * BASE_PERCENTAGE_MagicalDMG);
		}
		
		
		//Skill Power Calculation
		possibleStats[3] = (int)((BASE_SkillPower + (INT + StatsPutIntoINT + stats[3] + AdditionalINT)/2.0f + Additional_SkillPower) * BASE_PERCENTAGE_SkillPower);
		
		
		//Evavion Calculation
		possibleStats[4] = (int)((BASE_Evasion + (DEX + StatsPutIntoDEX + stats[2] + AdditionalDEX)/2 + Additional_Evasion) * BASE_PERCENTAGE_Evasion);
		
		
		//Defence Calculation
		possibleStats[5] = (int)((BASE_Defence + (VIT + StatsPutIntoVIT + stats[1] + AdditionalVIT)*2 + Additional_Defence) * BASE_PERCENTAGE_Defence);
		
		
		//Critical hit chance Calculation
		possibleStats[6] = (int)((BASE_CryticalHitChance + (DEX + StatsPutIntoDEX + stats[2] + AdditionalDEX) + Additional_CryticalHitChance) * BASE_PERCENTAGE_CryticalHitChance);
		
		
		//Critical hit DMG Calculation
		possibleStats[7] = (int)((BASE_CryticalHitDMG + (STR + StatsPutIntoSTR + stats[0] + AdditionalSTR) + Additional_CryticalHitDMG) * BASE_PERCENTAGE_CryticalHitDMG);
		
		//Accuracy Calculation
		possibleStats[8] = (int)((BASE_Accuracy + (DEX + StatsPutIntoDEX + stats[2]+ AdditionalDEX) + Additional_Accuracy) * BASE_PERCENTAGE_Accuracy);
		
		//Mana Regan Calculation
		possibleStats[9] = (int)((BASE_ManaRegen + (int)((WIS + StatsPutIntoWIS + stats[4])/3f) + Additional_ManaRegen) * BASE_PERCENTAGE_ManaRegen);
		
		
		return possibleStats;

	}

	/// <summary>
	/// StatID follows the BUFF_Additional_Stat index order, and values outside 0 to 11 throw an
	/// index exception.
	/// </summary>
	public int GetBuffStatChange(int StatID)
	{
		return BUFF_Additional_Stat[StatID];
	}

	public int GetBuffAttributeChange(int AttID)
	{
		return BUFF_Additional_Attribute[AttID];
	}

	/// <summary>
	/// Buffs add to a running total, so ending a buff means calling again with the negated value.
	/// Each call triggers a full recompute.
	/// </summary>
	public void BUFF_StatChange(int StatID, int ValueChange){
		BUFF_Additional_Stat[StatID] += ValueChange;
		UpdateStats();
	}
	
	public void BUFF_AttributeChange(int AttID, int ValueChange){
		BUFF_Additional_Attribute[AttID] += ValueChange;
		UpdateStats();
	}

	/// <summary>
	/// Rebuilds every derived stat from base values, level, attributes from all sources, flat
	/// bonuses and buffs. For example, with BASE_MaxHP 20, Level 1, STR 4, VIT 2, no bonuses and
	/// multiplier 1, the result is 20 + 5 + (4/2 + 2×10) = 47. STR/2 uses integer division.
	/// </summary>
	void UpdateStats()
	{
		if(isEnemy == true){
			// Only MaxHP and Defence scale with difficulty for enemies. MaxHP is multiplied by 1,
			// 2, 3 or 5, and Defence by 1, 1.3, 1.6 or 2.0. Any other difficulty leaves both at
			// their previous values.
			switch(GameSettings._Difficulty){
			case 0:
				MaxHP = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT) * 10) + Additional_MaxHP + BUFF_Additional_Stat[0]) * BASE_PERCENTAGE_MaxHP);
				// Buff attribute index 3 is added to VIT, here and in MaxHP.
				Defence = (int)((BASE_Defence + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT)*2 + Additional_Defence+ BUFF_Additional_Stat[7]) * BASE_PERCENTAGE_Defence);
				break;
			case 1:
				// The ×2 is applied after the cast to int, so the result is always even. A sum of
				// 47 gives 94.
				MaxHP = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT) * 10) + Additional_MaxHP + BUFF_Additional_Stat[0]) * BASE_PERCENTAGE_MaxHP) * 2;
				Defence = (int)((BASE_Defence + (VIT + StatsPutIntoVIT +BUFF_Additional_Attribute[3] + AdditionalVIT)*2 + Additional_Defence + BUFF_Additional_Stat[7]) * BASE_PERCENTAGE_Defence * 1.3f);
				break;
			case 2:
				MaxHP = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT) * 10) + Additional_MaxHP + BUFF_Additional_Stat[0]) * BASE_PERCENTAGE_MaxHP) * 3;
				Defence = (int)((BASE_Defence + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT)*2 + Additional_Defence + BUFF_Additional_Stat[7]) * BASE_PERCENTAGE_Defence * 1.6f);
				break;
			case 3:
				MaxHP = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT) * 10) + Additional_MaxHP + BUFF_Additional_Stat[0]) * BASE_PERCENTAGE_MaxHP) * 5;
				Defence = (int)((BASE_Defence + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT)*2 + Additional_Defence + BUFF_Additional_Stat[7]) * BASE_PERCENTAGE_Defence * 2.0f);
				break;
			}
		}else{
			MaxHP = (int)((BASE_MaxHP + Level * 5  + ((STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) /2 + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT) * 10) + Additional_MaxHP + BUFF_Additional_Stat[0]) * BASE_PERCENTAGE_MaxHP);
			Defence = (int)((BASE_Defence + (VIT + StatsPutIntoVIT + BUFF_Additional_Attribute[3] + AdditionalVIT)*2 + Additional_Defence + BUFF_Additional_Stat[7]) * BASE_PERCENTAGE_Defence);
		}
		// MaxMP, damage, skill power, evasion, crit, accuracy and mana regen use the same formula
		// for players and enemies at any difficulty.
		MaxMP = (int)((BASE_MaxMP + Level * 5  + ((INT + StatsPutIntoINT + AdditionalINT + BUFF_Additional_Attribute[2]) /2 + (WIS + StatsPutIntoWIS + BUFF_Additional_Attribute[4] + AdditionalWIS) * 10) + Additional_MaxMP + BUFF_Additional_Stat[1]) * BASE_PERCENTAGE_MaxMP);

		MeleeDMG = (int)((BASE_MeleeDMG + (STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) *2 + Additional_MeleeDMG + BUFF_Additional_Stat[2]) * BASE_PERCENTAGE_MeleeDMG);
		RangeDMG = (int)((BASE_RangeDMG + (DEX + StatsPutIntoDEX + BUFF_Additional_Attribute[1] + AdditionalDEX) *2 + Additional_RangeDMG + BUFF_Additional_Stat[3]) * BASE_PERCENTAGE_RangeDMG);
		MagicalDMG = (int)((BASE_MagicalDMG + (INT + StatsPutIntoINT + BUFF_Additional_Attribute[2] + AdditionalINT) *2 + Additional_MagicalDMG + BUFF_Additional_Stat[4]) * BASE_PERCENTAGE_MagicalDMG);

		// Dividing by 2.0f keeps the INT half fractional until the final cast. INT 5 with base 5
		// and multiplier 1 gives (int)7.5 = 7.
		SkillPower = (int)((BASE_SkillPower + (INT + StatsPutIntoINT + BUFF_Additional_Attribute[2] + AdditionalINT)/2.0f + Additional_SkillPower + BUFF_Additional_Stat[5]) * BASE_PERCENTAGE_SkillPower);		

		Evasion = (int)((BASE_Evasion + (DEX + StatsPutIntoDEX + BUFF_Additional_Attribute[1] + AdditionalDEX)/2 + Additional_Evasion + BUFF_Additional_Stat[6]) * BASE_PERCENTAGE_Evasion);

		CryticalHitChance = (int)((BASE_CryticalHitChance + (DEX + StatsPutIntoDEX + BUFF_Additional_Attribute[1] + AdditionalDEX) + Additional_CryticalHitChance + BUFF_Additional_Stat[8]) * BASE_PERCENTAGE_CryticalHitChance);

		CryticalHitDMG = (int)((BASE_CryticalHitDMG + (STR + StatsPutIntoSTR + BUFF_Additional_Attribute[0] + AdditionalSTR) + Additional_CryticalHitDMG + BUFF_Additional_Stat[9] )* BASE_PERCENTAGE_CryticalHitDMG);

		Accuracy = (int)((BASE_Accuracy + (DEX + StatsPutIntoDEX+ BUFF_Additional_Attribute[1] + AdditionalDEX) + Additional_Accuracy + BUFF_Additional_Stat[10] )* BASE_PERCENTAGE_Accuracy);

		// WIS divided by 3 is truncated on its own before being added. WIS 8 contributes 2.
		ManaRegen = (int)((BASE_ManaRegen + (int)((WIS + StatsPutIntoWIS + BUFF_Additional_Attribute[4])/3.0f) + Additional_ManaRegen + BUFF_Additional_Stat[11] )* BASE_PERCENTAGE_ManaRegen);
	}

	
	/// <summary>
	/// Multiplies base attributes by 1.5 and truncates, so STR 5 becomes 7. Legendary boosts all
	/// five. Calling it again compounds the boost, which is why Start calls it only once.
	/// </summary>
	void IncreasePrefixBaseStats()
	{
		switch(enemyPrefix)
		{
		case EnemyPrefix.Adept:
			DEX = (int)(DEX * 1.5f);
			break;
		case EnemyPrefix.Smart:
			INT = (int)(INT * 1.5f);
			break;
		case EnemyPrefix.Strong:
			STR = (int)(STR * 1.5f);
			break;
		case EnemyPrefix.Tough:
			VIT = (int)(VIT * 1.5f);
			break;
		case EnemyPrefix.Wise:
			WIS = (int)(WIS * 1.5f);
			break;
		case EnemyPrefix.Legendary:
			DEX = (int)(DEX * 1.5f);
			INT = (int)(INT * 1.5f);
			STR = (int)(STR * 1.5f);
			VIT = (int)(VIT * 1.5f);
			WIS = (int)(WIS * 1.5f);
			break;
		default:
			break;
		}

		// Recomputes so the boosted attributes reach MaxHP, Defence and the other derived stats
		// before the second refill in Start.
		UpdateStats();
	}


	/// <summary>
	/// Checks each of the five allocation keys with VerifyInt. Any failure calls
	/// GameSettings.CheatingDetected once, and the values are read afterward regardless of the
	/// result.
	/// </summary>
	void LoadStatsPointAllocation()
	{
		
		//check for cheating
		//Load current character index for saving
		int i = GameSettings._CurrentCharacterSlot;
		// Set if any key fails, so several failures still trigger only one CheatingDetected call.
		bool shouldCheck = false;
		string[] keyAttributNames = {"STR", "DEX", "INT", "WIS", "VIT"};
		for(int check = 0; check < 5; check++)
		{
			if(PlayerPrefsElite.VerifyInt("CHARACTER"+i.ToString()+"_StatsAdded" + keyAttributNames[check]) == false)
			{
				shouldCheck = true;
			}
		}
		
		if(shouldCheck == true)
		{
			GameSettings.CheatingDetected();
		}
		//Load stats and skills
		StatsPutIntoSTR = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatsAddedSTR");
		StatsPutIntoINT = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatsAddedINT");
		StatsPutIntoDEX = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatsAddedDEX");
		StatsPutIntoVIT = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatsAddedVIT");
		StatsPutIntoWIS = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatsAddedWIS");
		
	}

	/// <summary>
	/// Level must be set before UpdateStats runs, because MaxHP and MaxMP include Level × 5.
	/// </summary>
	void Start () {
		
		
		
		//Init Stats from saved File if player
		if(isEnemy == false)
		{		
			//Init Stats from saved File if player
			int i = GameSettings._CurrentCharacterSlot;			
			Level = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_Level");
			EXP = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_CurrentEXP");
			// Defaults to 0 when the key is missing, as for a new character slot.
			StatusPoints = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_StatusPoints", 0);
			SkillPoints = PlayerPrefs.GetInt("CHARACTER"+i.ToString()+"_SkillPoints", 0);
			// Roughly Level² × 25, so level 4 needs about 400 experience.
			MaxEXP = (int)(Mathf.Pow(Level, 2)/ 0.04f);
			CharacterHUD.instance.UpdateLevelUI();
			CharacterHUD.instance.UpdateEXPUI();
			LoadStatsPointAllocation();
		}

		//Init Stats from inspector if enemy
		if(isEnemy){
			switch(GameSettings._Difficulty)
			{
			case 0:
				Level = LevelNormal;
				break;
			case 1:
				Level = LevelHard;
				break;
			case 2:
				Level = LevelVeryHard;
				break;
			case 3:
				Level = LevelUltimate;
				break;
			}
		}
		
		// Level 1 enemies keep their inspector attributes exactly; only higher levels gain random
		// points.
		if(isEnemy && Level > 1)
		{
			calculateEnemyStats();
			EXP = 0;
		}

		UpdateStats();
		
		//Restore HP
		RestoreAllHP();
		
		//Restore MP
		RestoreAllMP();
		// The prefix is applied after HP and MP are refilled. IncreasePrefixBaseStats raises MaxHP
		// and MaxMP again, so both are refilled once more.
		if(isEnemy && enemyPrefix.ToString() != "None")
		{
			// The name changes before the stat boost, so the enemy health UI shows names such as
			// "Tough Nameless".
			EnemyName = enemyPrefix.ToString() + " " + EnemyName;
			IncreasePrefixBaseStats();
			RestoreAllHP();
			RestoreAllMP();
		}
	}

	/// <summary>
	/// Gives (Level − 1) × 3 attribute points, each going to the stat picked by a weighted roll. A
	/// level 5 enemy gets 12 points. Each build's table sums to 100 and favours its main stat at
	/// 40.
	/// </summary>
	public void calculateEnemyStats()
	{
		List<EnemyStatWeight> statWeights = new List<EnemyStatWeight>();
		if(characterBuildType == CharacterStats.CharacterBuildType.Strenght)
		{
			statWeights.Add (new EnemyStatWeight("STR", 40));
			statWeights.Add (new EnemyStatWeight("VIT", 30));
			statWeights.Add (new EnemyStatWeight("DEX", 15));
			statWeights.Add (new EnemyStatWeight("INT", 5));
			statWeights.Add (new EnemyStatWeight("WIS", 10));
		}

		if(characterBuildType == CharacterStats.CharacterBuildType.Dexterity)
		{
			statWeights.Add (new EnemyStatWeight("STR", 30));
			statWeights.Add (new EnemyStatWeight("VIT", 15));
			statWeights.Add (new EnemyStatWeight("DEX", 40));
			statWeights.Add (new EnemyStatWeight("INT", 5));
			statWeights.Add (new EnemyStatWeight("WIS", 10));
		}

		if(characterBuildType == CharacterStats.CharacterBuildType.Magic)
		{
			statWeights.Add (new EnemyStatWeight("STR", 5));
			statWeights.Add (new EnemyStatWeight("VIT", 15));
			statWeights.Add (new EnemyStatWeight("DEX", 10));
			statWeights.Add (new EnemyStatWeight("INT", 40));
			statWeights.Add (new EnemyStatWeight("WIS", 30));
		}

		int totalWeight = 0;

		foreach (EnemyStatWeight weight in statWeights){
			totalWeight += weight.statWeight;
		};

		// The loop body runs exactly once, since loopBool is set to false after the first pass.
		for (bool loopBool = true; loopBool; loopBool = false){
			//create dictionary to store the results
			Dictionary<string, int> statGains = new Dictionary<string, int>();
			//create variable to hold temporary value
			EnemyStatWeight statChanged = null;
			//iterate through roll results
			for(int i = 0; i < ((Level - 1) * 3); i++){
				statChanged = getEnemyStatWeighting(statWeights, totalWeight);
				//if a selection was made, record it
				if(statChanged != null){
					// Counts how many rolls picked each stat name, creating the entry on its first
					// pick.
					if(statGains.ContainsKey(statChanged.statName)){
						statGains[statChanged.statName] = statGains[statChanged.statName] + 1;
					}
					else{
						statGains.Add(statChanged.statName, 1);
					}
				}
			}
			//take records from dictionary and input them to stats
			if(statGains.ContainsKey("STR")){
				STR += statGains["STR"];
			}
			if(statGains.ContainsKey("VIT")){
				VIT += statGains["VIT"];
			}
			if(statGains.ContainsKey("DEX")){
				DEX += statGains["DEX"];
			}
			if(statGains.ContainsKey("INT")){
				INT += statGains["INT"];
			}
			if(statGains.ContainsKey("WIS")){
				WIS += statGains["WIS"];
			}
			//clear dictionary for next itteration
			statGains.Clear();
		}
	}

	/// <summary>
	/// Rolls a number from 0 to totalWeight − 1 and walks the list, subtracting each weight until
	/// the roll falls inside one. With weights 40, 30, 15, 5, 10 and a roll of 75, the walk goes 75
	/// to 35 to 5, and 5 &lt; 15 selects the third entry. An empty list returns null.
	/// </summary>
	public static EnemyStatWeight getEnemyStatWeighting(List<EnemyStatWeight> StatWeight, int totalWeight){
		int diceRoll = Random.Range(0, totalWeight);
		EnemyStatWeight result = null;
		
		foreach (EnemyStatWeight wedge in StatWeight){
			if(diceRoll < wedge.statWeight){
				result = wedge;
				break;
			}
			diceRoll -= wedge.statWeight;
		}
		return result;
	}
}
