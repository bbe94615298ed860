/*
 * Drives the end-of-level overlay. Start hides a fade panel and shrinks the win and lose screens
 * to zero scale, and WonTheLevel or LostTheLevel later fades the panel in and bounces the right
 * screen open. A win awards gold and experience scaled by level, unlocks stages and difficulties,
 * grades the kill ratio into a letter rank that is saved per slot, level and difficulty, and
 * unlocks rank achievements. A loss shows the respawn cost, which sets canRespawn, the gate
 * RespawnHereBTN checks before restoring the player and charging gold. A loss also writes rank 0
 * to the same saved key a win uses.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EndOfLevelUI : MonoBehaviour 
{
	public CanvasGroup Fade;
	
	public RectTransform WinScreen;
	public RectTransform LoseScreen;
	
	public Text[] statNumbers;
	public Text rankTXT;
	
	public Animator Weapon1;
	public Animator Weapon2;
	
	public RectTransform Bone1;
	public RectTransform Bone2;
	public RectTransform Skull;
	
	
	/// <summary>
	/// Duration in seconds of the count-up, scramble and punch tweens on the stat texts.
	/// </summary>
	float statNumberTimer = 2f;
	
	/// <summary>
	/// Indexed by GameSettings._Difficulty to show the played difficulty's name.
	/// </summary>
	string[] difficultys = {"Normal", "Hard", "Very Hard", "Insane"};
	
	//Singleton;
	static EndOfLevelUI endOfLevelUI;
	public static EndOfLevelUI _EndOfLevel
	{
		get { return endOfLevelUI; }
		set { endOfLevelUI = value; }
	}
	
	void Start () 
	{
		_EndOfLevel = endOfLevelUI = FindObjectOfType<EndOfLevelUI>();
		
		Fade.alpha = 0;
		Fade.blocksRaycasts = false;
		
		// Centres the panel and both screens so they scale in from the middle; the zero scale
		// keeps them invisible until a result method runs.
		Fade.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		
		WinScreen.anchoredPosition = Vector2.zero;
		LoseScreen.anchoredPosition = Vector2.zero;
		
		WinScreen.localScale = Vector3.zero;
		LoseScreen.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// The ranges do not overlap, so at most one branch overwrites the default; for example 0.65
	/// gives "C" and 1.0 gives "S". A NaN input fails every test and stays "F".
	/// </summary>
	string GetRankBasedOnPercentage(float percentage)
	{
		string playerRank = "F";
		
		if(percentage < 0.4F)
		{ playerRank = "F"; }
		if(percentage >= 0.4F & percentage < 0.5F)
		{ playerRank = "E"; }
		if(percentage >= 0.5F & percentage < 0.6F)
		{ playerRank = "D"; }
		if(percentage >= 0.6F & percentage < 0.7F)
		{ playerRank = "C"; }
		if(percentage >= 0.7F & percentage < 0.8F)
		{ playerRank = "B"; }
		if(percentage >= 0.8F & percentage < 1F)
		{playerRank = "A"; }
		if(percentage >= 1F)
		{playerRank = "S"; }
		
		return playerRank;
	}
	
	/// <summary>
	/// Maps the letter to the integer that gets saved, F=0 up to S=6; any other string returns -1.
	/// </summary>
	int GetRankBasedOnSTR(string rankSTR)
	{
		int rank = -1;
		
		if(rankSTR == "F")
		{rank = 0;}
		if(rankSTR == "E")
		{rank = 1;}
		if(rankSTR == "D")
		{rank = 2;}
		if(rankSTR == "C")
		{rank = 3;}
		if(rankSTR == "B")
		{rank = 4;}
		if(rankSTR == "A")
		{rank = 5;}
		if(rankSTR == "S")
		{rank = 6;}
		
		return rank;
	}
	
	void DetectWhichAchivementToUnlock()
	{
		// Value 1 to 4 is the difficulty just unlocked, set by WonTheLevel before it calls this; 0
		// or any other value unlocks nothing.
		if(AchivementSystem.instance != null)
		{
			if(GameSettings._CurrentDifficultyUnlocked == 1)  //hard
			{ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_UNLOCKED_HARD"); }
			if(GameSettings._CurrentDifficultyUnlocked == 2) //very hard
			{ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_UNLOCKED_VERY_HARD"); }
			if(GameSettings._CurrentDifficultyUnlocked == 3) // insane
			{ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_UNLOCKED_INSANE"); }
			if(GameSettings._CurrentDifficultyUnlocked == 4)	//you got the secret!
			{ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_UNLOCKED_SECRET"); }
		}
	}
	
	
	
	
	public void WonTheLevel()
	{
		GameSettings._GameOver = true;
		
		Fade.DOFade(1, 0.5f).OnComplete(() => {Fade.interactable = true; Fade.blocksRaycasts = true;} );
		
		// Rewards grow linearly, so level 5 gives 50 gold and 25 experience.
		int goldAwardAmount = GameSettings._CurrentLevel * 10;
		int expAwardAmount = GameSettings._CurrentLevel * 5;
		
		// Stage progress is stored as level minus 3 (level 5 is stored as 2) and only ever raised,
		// so replaying an earlier level never lowers it.
		if(PlayerPrefs.GetInt("StagesUnlocked_Slot"+GameSettings._CurrentCharacterSlot.ToString(), 0) < GameSettings._CurrentLevel-3)
		{ 
			PlayerPrefsElite.SetInt("StagesUnlocked_Slot"+GameSettings._CurrentCharacterSlot.ToString(), (GameSettings._CurrentLevel-3));
		}
		
		
		// At level 18 no next level is offered; the next difficulty unlocks only when the player
		// beat it on their highest unlocked difficulty, so replaying an easier one changes
		// nothing.
		if(GameSettings._CurrentLevel == 18)
		{
			NextLevelBTN.interactable = false;
			NextLevelBTN.GetComponent<pulsetween>().StopPulse();
			
			if(GameSettings._CurrentDifficultyUnlocked == GameSettings._Difficulty)
			{
				PlayerPrefs.SetInt("CHARACTER"+GameSettings._CurrentCharacterSlot.ToString()+"_DifficultyUnlocked", GameSettings._Difficulty+1);
				GameSettings._CurrentDifficultyUnlocked = GameSettings._Difficulty + 1;
				DetectWhichAchivementToUnlock();
				MSGSystem._instance.DisplayMSG("New Difficulty Unlocked! New Items in Shops Unlocked!",3f,Color.green);
			}
		}
		
		
		PlayerManager._Player.GetComponent<InventorySystem>().AddGold(goldAwardAmount);
		PlayerManager._Player.GetComponent<CharacterStatus>().ApplayEXP(expAwardAmount);
		
		// Counts each value up from 0 over statNumberTimer, rounding every frame so the text
		// always shows whole numbers.
		DOTween.To(delegate(float x) {statNumbers[0].text = Mathf.RoundToInt(x).ToString();}, 0f, expAwardAmount, statNumberTimer);
		DOTween.To(delegate(float x) {statNumbers[1].text = Mathf.RoundToInt(x).ToString();}, 0f, goldAwardAmount, statNumberTimer);
		
		int totalEnemiesInLevel = EnemyCounter._instance.GetTotalEnemiesInLevel();
		int totalEnemiesKilled = EnemyCounter._instance.GetTotalEnemiesKilled();
		
		statNumbers[2].DOText(totalEnemiesKilled.ToString()+"/"+totalEnemiesInLevel.ToString() , statNumberTimer, true, ScrambleMode.Custom, "0123456789");
		
		
		
		statNumbers[3].DOText(difficultys[GameSettings._Difficulty], statNumberTimer, true, ScrambleMode.Uppercase, "XXXXXXXXXX");
		
		// For example, 7 of 10 killed gives 0.7, which is rank "B". Zero enemies makes 0/0 NaN
		// (rank "F"), while kills over zero enemies give infinity (rank "S").
		float endPercentange = ((float)totalEnemiesKilled / (float)totalEnemiesInLevel);
		string rankSTR = GetRankBasedOnPercentage(endPercentange);
		// The key combines slot, stored stage number and difficulty plus 1, so slot 1, level 5,
		// Normal with rank B stores 4 under "STAGE_Slot1_RankLevel2_1".
		PlayerPrefsElite.SetInt("STAGE_Slot"+GameSettings._CurrentCharacterSlot.ToString()+"_RankLevel"+(GameSettings._CurrentLevel-3).ToString()+"_"+(GameSettings._Difficulty+1).ToString(), GetRankBasedOnSTR(rankSTR));
		
		// Runs 2 seconds longer than the other stats, so the rank appears last.
		rankTXT.DOText(rankSTR, statNumberTimer+2f, true, ScrambleMode.Custom, "FDECBASFDECBAS");
		
		foreach(Text _statNumbers in statNumbers)
		{
			if(_statNumbers != null)
			{ _statNumbers.gameObject.transform.DOPunchScale(new Vector3(1.3f, 1.3f, 1.3f), statNumberTimer, 10, 0); }
		}	
		
		
		// Like DetectWhichAchivementToUnlock, this block checks AchivementSystem.instance for null.
		if(rankSTR == "S" && AchivementSystem.instance != null)
		{
			// Each difficulty unlocks a general S-rank achievement, plus a level-specific one on
			// levels 8, 13 or 18.
			switch(GameSettings._Difficulty)
			{
			case 0:
				AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_NORMAL");
				if(GameSettings._CurrentLevel == 8){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_NORMAL_LEVEL_8");} 
				else if(GameSettings._CurrentLevel == 13){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_NORMAL_LEVEL_13");}
				else if(GameSettings._CurrentLevel == 18){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_NORMAL_LEVEL_18");}
				break;
			case 1:
				AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_HARD");
				if(GameSettings._CurrentLevel == 8){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_HARD_LEVEL_8");} 
				else if(GameSettings._CurrentLevel == 13){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_HARD_LEVEL_13");}
				else if(GameSettings._CurrentLevel == 18){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_HARD_LEVEL_18");}
				break;
			case 2:
				AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_VERY_HARD");
				if(GameSettings._CurrentLevel == 8){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_VERY_HARD_LEVEL_8");} 
				else if(GameSettings._CurrentLevel == 13){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_VERY_HARD_LEVEL_13");}
				else if(GameSettings._CurrentLevel == 18){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_VERY_HARD_LEVEL_18");}
				break;
			case 3:
				AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_INSANE");
				if(GameSettings._CurrentLevel == 8){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_INSANE_LEVEL_8");} 
				else if(GameSettings._CurrentLevel == 13){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_INSANE_LEVEL_13");}
				else if(GameSettings._CurrentLevel == 18){ AchivementSystem.instance.UnlockFollowingAchievement("ACHIEVEMENT_ID_S_RANK_INSANE_LEVEL_18");}
				break;
			}
		}
		
		Weapon1.SetBool("PlayWeaponAnim", true);
		Weapon2.SetBool("PlayWeaponAnim", true);
		
		
		// Scales from the zero set in Start, so the screen pops open with a bounce.
		WinScreen.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).OnComplete(() => { });
	}
	
	public Text ResapwnTextBTN;
	public Image ResapwnIMGBTN;
	public Text TotalGoldText;
	
	bool canRespawn = false;
	
	public Button NextLevelBTN;

	
	/// <summary>
	/// canRespawn is set only by LostTheLevel, so a click before a loss, or without enough gold,
	/// does nothing.
	/// </summary>
	public void RespawnHereBTN()
	{
		if(!canRespawn)
		{	return; 	}
		
		PlayerManager._Player.GetComponent<CharacterStatus>().RestoreDeath();
	
		LoseScreen.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBounce).OnComplete(() => {} );
		// Turning off interaction right away blocks repeat clicks while the shrink tween is still
		// running.
		LoseScreen.GetComponent<CanvasGroup>().interactable = false;
		
		
		
		Fade.DOFade(0, 0.5f).OnComplete(() => {Fade.interactable = false; Fade.blocksRaycasts = false;} );
		
		// Charges the cost shown on the button; it is fetched again here, not stored from
		// LostTheLevel.
		PlayerManager._Player.GetComponent<InventorySystem>().RemoveGold(PlayerManager._Player.GetComponent<CharacterStats>().GetTotalCostForRespawn());
		
		
	}
	
	public void LostTheLevel()
	{
		LoseScreen.GetComponent<CanvasGroup>().interactable = true;
		GameSettings._GameOver = true;
		
		
		// Kills earlier tweens before adding new infinite loops, so a second loss after a respawn
		// does not stack shakes.
		DOTween.Kill(Skull);
		DOTween.Kill(Bone1);
		DOTween.Kill(Bone2);
		
		Fade.DOFade(1, 0.5f).OnComplete(() => {Fade.interactable = true; Fade.blocksRaycasts = true;}  );
		
		Bone1.DOShakeRotation(1, new Vector3(0,0,4), 3, 45).SetLoops(-1, LoopType.Yoyo);
		Bone2.DOShakeRotation(1, new Vector3(0,0,6), 3, 45).SetLoops(-1, LoopType.Yoyo);
		
		Skull.DOShakeRotation(1, new Vector3(0,0,5), 3, 45).SetLoops(-1, LoopType.Yoyo);
		Skull.DOShakeScale(1, 0.1f, 3, 45).SetLoops(-1, LoopType.Yoyo);
		
		
	
		LoseScreen.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).OnComplete(() => { });
		
		InventorySystem characterInventory = PlayerManager._Player.GetComponent<InventorySystem>();
		
		TotalGoldText.text = characterInventory.GetGold().ToString();
		
		int respawnAmount = PlayerManager._Player.GetComponent<CharacterStats>().GetTotalCostForRespawn();
		
		ResapwnTextBTN.text = "RESPAWN HERE\n"+respawnAmount.ToString()+" gold";
		
		// For example, 120 gold against a 150 cost leaves respawn disabled, with grey text and no
		// pulse.
		canRespawn = (characterInventory.GetGold() >= respawnAmount);
		
		Color colorText = (canRespawn) ? Color.yellow : Color.grey;
		
		ResapwnTextBTN.color = colorText;
		
		if(canRespawn)
		{ ResapwnIMGBTN.GetComponent<pulsetween>().StartPulse(); }
		else
		{ ResapwnIMGBTN.GetComponent<pulsetween>().StopPulse(); }
		
		
		
		// Writes rank 0, the same value an F win stores, under the key WonTheLevel uses, replacing
		// any earlier rank for this stage and difficulty.
		PlayerPrefsElite.SetInt("STAGE_Slot"+GameSettings._CurrentCharacterSlot.ToString()+"_RankLevel"+(GameSettings._CurrentLevel-3).ToString()+"_"+(GameSettings._Difficulty+1).ToString(), 0);
	}
}
