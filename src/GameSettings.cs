/*
 * Holds game-wide settings in static fields exposed through static properties, and Start loads
 * them from PlayerPrefs for the current character slot. Keys prefixed with CHARACTER plus the slot
 * number are per character. The slot, stage level and difficulty are checked with
 * PlayerPrefsElite.VerifyInt and reset to defaults when the check fails. The kill-count setters
 * save each new value at once, while the other setters only change memory. The class also provides
 * pausing and a routine that clears the current slot's key and reloads scene 0.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	/// <summary>
	/// Static, so these values survive scene loads until the next Start overwrites them; LevelCap
	/// starts at 50 and Start sets it to 50 again.
	/// </summary>
	static int CurrentCharacterSlot = 1;
	static int Difficulty;
	static int CurrentLevel;
	static int TypeOfArea;
	static int LevelCap = 50;
	static bool DisableJoystick;
	static bool GameOver;
	static int BagsOwned;
	static int CurrentDifficultyUnlocked;
	static bool Options_MusicEnabled; 
	static bool Options_SFXEnabled;
	static bool Options_DamageNumbersEnabled;
	static bool Options_EnemyHPBarsEnabled; 
	static float BonusEXP;
	static int TotalKilledOnNormal;
	static int TotalKilledOnHard;
	static int TotalKilledOnVeryHard;
	static int TotalKilledOnInsane;
	
	static GameSettings instance;
	
	// Use this for initialization
	void Start ()
	{
		// A slot that fails verification is rewritten as 1, and slot 1 is used.
		if(PlayerPrefsElite.VerifyInt("CHARACTER_CurrentSlot"))
		{
			_CurrentCharacterSlot = PlayerPrefs.GetInt("CHARACTER_CurrentSlot",1);
		}
		else
		{
			PlayerPrefsElite.SetInt("CHARACTER_CurrentSlot",1);
			_CurrentCharacterSlot = 1;
		}
		// Assigning through the properties also writes each count back via
		// PlayerPrefsElite.SetInt, so every value read here is saved again immediately.
		_TotalKilledOnNormal = PlayerPrefs.GetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnNormal",0);
		_TotalKilledOnHard = PlayerPrefs.GetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnHard",0);
		_TotalKilledOnVeryHard = PlayerPrefs.GetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnVeryHard",0);
		_TotalKilledOnInsane = PlayerPrefs.GetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnInsane",0);
		
		// Only a stored 1 grants the 1.1 multiplier; a missing key or any other value gives 1.
		if(PlayerPrefs.GetInt("CHARACTER" + _CurrentCharacterSlot.ToString() + "_EXPBoost",0) == 1)
		{
			_BonusEXP = 1.1f;
		}
		else
		{
			_BonusEXP = 1f;
		}
		
		_instance = this;
		
		// Loading a scene with this component unpauses the game and clears the game-over and
		// joystick flags.
		Time.timeScale = 1;
		_DisableJoystick = false;
		_GameOver = false;
		if(PlayerPrefsElite.VerifyInt("CHARACTER" + _CurrentCharacterSlot.ToString() + "_BagsUnlocked"))
		{
			_BagsOwned = PlayerPrefs.GetInt("CHARACTER" + _CurrentCharacterSlot.ToString() + "_BagsUnlocked");
		}
		else
		{
			// Unlike the slot, level and difficulty, a failed check here is not written back; only
			// the in-memory count falls back to 2.
			_BagsOwned = 2;
		}
		
		_LevelCap = 50;
		// Options are stored inverted: 0, which is also the default for a missing key, means
		// enabled, and any other value disables.
		_Options_MusicEnabled = (PlayerPrefs.GetInt("CHARACTER_Options_Music",0) == 0) ? true : false;
		_Options_SFXEnabled = (PlayerPrefs.GetInt("CHARACTER_Options_SFX",0) == 0) ? true : false;
		_Options_DamageNumbersEnabled = (PlayerPrefs.GetInt("CHARACTER_Options_DamageNumbers",0) == 0) ? true : false;
		_Options_EnemyHPBarsEnabled = (PlayerPrefs.GetInt("CHARACTER_Options_EnemyHealthBars",0) == 0) ? true : false;
		if(PlayerPrefsElite.VerifyInt("STAGE_CurrentLevel"))
		{
			_CurrentLevel = PlayerPrefs.GetInt("STAGE_CurrentLevel",0);
		}
		else
		{
			PlayerPrefsElite.SetInt("STAGE_CurrentLevel",0);
			_CurrentLevel = 0;
		}
		if(PlayerPrefsElite.VerifyInt("STAGE_Difficulty"))
		{
			_Difficulty = PlayerPrefs.GetInt("STAGE_Difficulty",0);
		}
		else
		{
			PlayerPrefsElite.SetInt("STAGE_Difficulty",0);
			_Difficulty = 0;
		}
		_CurrentDifficultyUnlocked = PlayerPrefs.GetInt("CHARACTER" + _CurrentCharacterSlot.ToString() + "_DifficultyUnlocked",0);
		// Integer division truncating toward zero gives (level - 4) / 5: levels 0 to 8 map to 0, 9
		// to 13 to 1, and 14 to 18 to 2.
		TypeOfArea =  ((_CurrentLevel - 5) + 1) / 5;
	}
	
	public static GameSettings _instance
	{
		get
		{
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	
	
	public static int _TotalKilledOnNormal
	{
		get
		{
			return TotalKilledOnNormal;
		}
		set
		{
			TotalKilledOnNormal = value;
			// Saved on every assignment under the slot held in memory; the other three kill counts
			// do the same.
			PlayerPrefsElite.SetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnNormal",TotalKilledOnNormal);
		}
	}
		
	public static int _TotalKilledOnHard
	{
		get
		{
			return TotalKilledOnHard;
		}
		set
		{
			TotalKilledOnHard = value;
			PlayerPrefsElite.SetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnHard",TotalKilledOnHard);
		}
	}
	
	public static int _TotalKilledOnVeryHard
	{
		get
		{
			return TotalKilledOnVeryHard;
		}
		set
		{
			TotalKilledOnVeryHard = value;
			PlayerPrefsElite.SetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnVeryHard",TotalKilledOnVeryHard);
		}
	}
	
	public static int _TotalKilledOnInsane
	{
		get
		{
			return TotalKilledOnInsane;
		}
		set
		{
			TotalKilledOnInsane = value;
			PlayerPrefsElite.SetInt("CHARACTER" + CurrentCharacterSlot.ToString() + "_TotalKilledOnInsane",TotalKilledOnInsane);
		}
	}	
	
	public static float _BonusEXP
	{
		get
		{
			return BonusEXP;
		}
		set
		{
			BonusEXP = value;
		}
	}	
	
	public static bool _Options_MusicEnabled
	{
		get
		{
			return Options_MusicEnabled;
		}
		set
		{
			Options_MusicEnabled = value;
		}
	}
	
	public static bool _Options_SFXEnabled
	{
		get
		{
			return Options_SFXEnabled;
		}
		set
		{
			Options_SFXEnabled = value;
		}
	}
	
	public static bool _Options_DamageNumbersEnabled
	{
		get
		{
			return Options_DamageNumbersEnabled;
		}
		set
		{
			Options_DamageNumbersEnabled = value;
		}
	}
	
	public static bool _Options_EnemyHPBarsEnabled
	{
		get
		{
			return Options_EnemyHPBarsEnabled;
		}
		set
		{
			Options_EnemyHPBarsEnabled = value;
		}
	}
	
	public static int _LevelCap
	{
		get
		{
			return LevelCap;
		}
		set
		{
			LevelCap = value;
		}
	}
	
	public static int _CurrentDifficultyUnlocked
	{
		get
		{
			return CurrentDifficultyUnlocked;
		}
		set
		{
			CurrentDifficultyUnlocked = value;
		}
	}
	
	public static int _BagsOwned
	{
		get
		{
			return BagsOwned;
		}
		set
		{
			BagsOwned = value;
		}
	}
	
	public static int _TypeOfArea
	{
		get
		{
			return TypeOfArea;
		}
		set
		{
			TypeOfArea = value;
		}
	}
	
	public static int _CurrentCharacterSlot
	{
		get
		{
			return CurrentCharacterSlot;
		}
		set
		{
			CurrentCharacterSlot = value;
		}
	}
	
	public static bool _GameOver
	{
		get
		{
			return GameOver;
		}
		set
		{
			GameOver = value;
		}
	}
	
	public static bool _DisableJoystick
	{
		get
		{
			return DisableJoystick;
		}
		set
		{
			DisableJoystick = value;
		}
	}
	
	public static int _CurrentLevel
	{
		get
		{
			return CurrentLevel;
		}
		set
		{
			CurrentLevel = value;
		}
	}
	
	public static int _Difficulty
	{
		get
		{
			return Difficulty;
		}
		set
		{
			Difficulty = value;
		}
	}
	
	public static void CheatingDetected()
	{
		// Takes the slot from CharacterSpawner rather than _CurrentCharacterSlot, sets that slot's
		// _SLOT key to 0, forces the stored stage level to 1 and loads scene 0.
		PlayerPrefs.SetInt("CHARACTER" + CharacterSpawner._CharacterSpawner.GetCurrentSlot() + "_SLOT",0);
		PlayerPrefsElite.SetInt("STAGE_CurrentLevel",1);
		Application.LoadLevel(0);
	}
	
	public void PauseGame(bool toggle)
	{
		if(toggle)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
		
		// Set on every call, pausing or not, so tweens created afterwards run on unscaled time and
		// keep moving while timeScale is 0.
		DG.Tweening.DOTween.defaultTimeScaleIndependent = true;
	}
}
