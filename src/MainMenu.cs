/*
 * Creates or resumes a save slot in PlayerPrefs and then loads scene 0. A slot whose flag is 0,
 * whether new or cleared by ClearCharacterSlot, gets a full set of default character, inventory
 * and stage keys and is sent to stage 3 at entrance 3; an existing slot goes to stage 2 at
 * entrance 0. The chosen slot is recorded under CHARACTER_CurrentSlot for the next scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	public void InitialSetUp(int slot)
	{
		// Creates the flag as 0 when absent, so the check below treats a missing slot as new.
		if(!PlayerPrefsElite.VerifyInt("CHARACTER"+slot+"_SLOT"))
		{
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_SLOT",0);
		}

		// First Time Setting Up
		if(PlayerPrefs.GetInt("CHARACTER"+slot+"_SLOT")==0)
		{
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_SLOT",1);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_Level",1);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_CurrentEXP",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatusPoints",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_SkillPoints",0);
			
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatsAddedSTR",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatsAddedDEX",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatsAddedINT",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatsAddedWIS",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_StatsAddedVIT",0);

			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_TotalGold",0);
			PlayerPrefsElite.SetInt("CHARACTER"+slot+"_TotalGems",0);
			
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_DifficultyUnlocked",0);
			// New characters start with two bags unlocked.
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_BagsUnlocked",2);
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_EXPBoost",0);

			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_TotalKilledOnNormal",0);
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_TotalKilledOnHard",0);
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_TotalKilledOnVeryHard",0);
			PlayerPrefsElite.SetInt ("CHARACTER"+slot+"_TotalKilledOnInsane",0);
			
			string[] Inv = new string[0];
			PlayerPrefsElite.SetStringArray("InventoryItemList_Slot"+slot,Inv);
			
			// The same three counts seed both the health and the mana potion arrays.
			int[] HPPot = {5,2,1};
			PlayerPrefsElite.SetIntArray("HealthPotions_Slot"+slot,HPPot);
			PlayerPrefsElite.SetIntArray("ManaPotions_Slot"+slot,HPPot);
			
			// The five equipment slots start as the text "null", not as null references.
			string[] Eqps = new string[5];
			for (int i=0;i<5;i++)
			{
				Eqps[i] = "null";
			}
			PlayerPrefsElite.SetStringArray("CurrentlyEquipedList_Slot"+slot,Eqps);

			string[] EqpsOn = new string[5];
			for (int i=0;i<5;i++)
			{
				EqpsOn[i] = "false";
			}
			PlayerPrefsElite.SetStringArray("CHARACTER"+slot+"_SkillsUsed",EqpsOn);

			int[] Skl = new int[5];
			for (int i=0;i<5;i++)
			{
				Skl[i] = 1 ;
			}
			PlayerPrefsElite.SetIntArray("CHARACTER"+slot+"_SkillsCurrentLevels",Skl);

			// Game Data
			PlayerPrefsElite.SetInt("StagesUnlocked_Slot"+slot,0);
			
			// Writes -1 to 60 keys (i from 1 to 15, j from 1 to 4); slot 2 with i 3 and j 4 gives
			// STAGE_Slot2_RankLevel3_4.
			for (int i = 1; i <= 15; i++)
			{
				for (int j = 1; j <= 4; j++)
				{
					// Level, Namning, Rank
					PlayerPrefsElite.SetInt("STAGE_Slot"+slot+"_RankLevel"+i+"_"+j, -1);
				}
			}

            PlayerPrefsElite.SetInt("STAGE_EntranceID", 3);
            PlayerPrefsElite.SetInt("STAGE_CurrentLevel", 3);
		}
		else
		{
			PlayerPrefsElite.SetInt("STAGE_EntranceID", 0);
			PlayerPrefsElite.SetInt("STAGE_CurrentLevel", 2);
		}
		
		// Sets current save in effect
		// So we can load on my other scripts
		PlayerPrefsElite.SetInt("CHARACTER_CurrentSlot",slot);
		
		// Start Game
		// Open level
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Erases every PlayerPrefs key, all slots included.
	/// </summary>
	public void ClearPrefs()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Only resets the flag; the old values stay until the next InitialSetUp for this slot
	/// overwrites them with defaults.
	/// </summary>
	public void ClearCharacterSlot (int slot)
	{
		PlayerPrefsElite.SetInt("CHARACTER"+slot+"_SLOT",0);
	}
}
