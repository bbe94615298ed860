// One test per job of shared/JOBS.md, driven as the start drives the game: scenes loaded, frames stepped, taps as calls
// on the game's handlers, input through the host; asserted on what a player sees or what is saved.
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

public class JobTests
{
	/// <summary>
	/// Tagged enemies that are not dead; a killed one stays in the scene for a while (EnemyDeath
	/// finds it gone only after two seconds), so counts of live foes must skip it.
	/// </summary>
	static List<GameObject> LiveEnemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Where(g => !g.GetComponent<CharacterSystem>().IsDead).ToList();
	}

	/// <summary>
	/// Seeds total gold for the save behind the CHARACTER3_ keys, which the Enter scenes play as
	/// slot 3 (asserted in EnterGameScene).
	/// </summary>
	static void Gold(int gold) { PlayerPrefsElite.SetInt("CHARACTER3_TotalGold", gold); }

	[Fact]
	public void StartGame_LogsTheInterstitialAndLoadsTheMainMenu()
	{
		Fresh();
		// Level 0 is the loader: one frame is enough for it to log its interstitial, and three
		// seconds take it on to the main menu at level 1.
		Application.LoadLevel(0);
		EngineHost.Step();
		Assert.True(Logged("Interstitial ad: Loading Screen"));
		Run(3);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find<MainMenuTalvorix>());
		// Once ads are removed the loader shows none.
		PlayerPrefsElite.SetInt("CHARACTER_RemoveAds", 1);
		// Emptied so that Logged sees only the second load.
		EngineHost.Output.Clear();
		Application.LoadLevel(0);
		Run(3);
		Assert.False(Logged("Interstitial"));
		Assert.Equal(1, Application.loadedLevel);
		Clean();
	}

	[Fact]
	public void MainMenu_SlotsShowSavedNamesAndLevels()
	{
		// The setup writes CHARACTER1_ keys and they show in the middle field, so field order is
		// not key order; slots without a save show the defaults enter name and level 1.
		var m = Menu(0, () => { PlayerPrefsElite.SetString("CHARACTER1_CharacterName", "Aria"); PlayerPrefsElite.SetInt("CHARACTER1_Level", 7); });
		Assert.Equal(new[] { "enter name", "Aria", "enter name" }, m.nameField.Select(f => f.text));
		Assert.Equal(new[] { "level 1", "level 7", "level 1" }, m.LevelTexts.Select(t => t.text));
		// Precision 1 compares after rounding to one decimal, so anything within about 0.05 of 0
		// passes; the canvas checks below round to two decimals.
		Assert.Equal(0, m.buttonHolder.anchoredPosition.x, 1);
		m.PlayPressed();
		// 0.6 s lets the swap between the main and character-select canvases finish fading.
		Run(0.6f);
		Assert.Equal(0, m.MainCanvas.alpha, 2);
		Assert.Equal(1, m.CharSelectCanvas.alpha, 2);
		m.BackToMain();
		Run(0.6f);
		Assert.Equal(1, m.MainCanvas.alpha, 2);
		// After going back, the select canvas no longer takes taps.
		Assert.False(m.CharSelectCanvas.interactable);
		Clean();
	}

	[Fact]
	public void NewCharacter_ChosenClassWakesUpInTheHouse()
	{
		var m = Menu();
		m.PlayPressed();
		// An empty slot leads to class choice rather than play; the chooser opens on Warrior and
		// index 2 is Archer.
		m.CharacterSelected(0);
		Run(0.6f);
		Assert.Equal(1, m.ClassSelectCanvas.alpha, 2);
		Assert.Equal("Warrior", m.ClassText.text);
		m.classClicked(2);
		Assert.Equal("Archer", m.ClassText.text);
		// choseClass saves the index, 2, under the CHARACTER3_ keys, so select index 0 here is
		// that save.
		m.choseClass();
		Assert.Equal(2, PlayerPrefs.GetInt("CHARACTER3_Class"));
		Assert.True(m.PlayButton.GetComponent<Button>().interactable);
		m.StartGame();
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER3_SLOT"));
		// A new character starts in level 3, the house; RunUntil waits until that scene is loaded
		// and a hero exists.
		RunUntil(() => Application.loadedLevel == 3 && Hero);
		Assert.Equal("Archer(Clone)", Hero.name);
		Assert.Equal(CharacterStats.CharacterClass.Archer, Stats(Hero).characterClass);
		// Three frames let the HUD write its level text.
		EngineHost.Step(3);
		Assert.Equal("1", CharacterHUD.instance.LevelText.text);
		Clean();
	}

	[Fact]
	public void ContinueCharacter_LoadsTownWithItsLevelGoldAndPotions()
	{
		// Class 3 is Mage (asserted below); level 4 and 1,234 gold are seeded before the menu
		// reads them.
		var m = Menu(3, () => { PlayerPrefsElite.SetInt("CHARACTER3_Level", 4); Gold(1234); });
		m.PlayPressed();
		m.CharacterSelected(0);
		Assert.True(m.PlayButton.GetComponent<Button>().interactable);
		Assert.True(m.ClassBanners[0].activeSelf);
		m.StartGame();
		// A saved character goes to level 2, the town, not the house.
		RunUntil(() => Application.loadedLevel == 2 && Hero);
		EngineHost.Step(3);
		Assert.Equal("Mage(Clone)", Hero.name);
		Assert.Equal("4", CharacterHUD.instance.LevelText.text);
		var t = TownUI._instance;
		t.OpenCloseShop(true);
		Run(0.6f);
		// Gold is shown with a thousands separator: 1234 becomes 1,234.
		Assert.Equal("1,234", t.TotalGoldText.text);
		t.OpenClosePotionShop(true);
		// With no potions seeded, the first potion shows 5 of 10 and the fifth 2 of 5.
		Assert.Equal("5/10", t.PotionsAmount[0].text);
		Assert.Equal("2/5", t.PotionsAmount[4].text);
		Clean();
	}

	[Fact]
	public void Rename_NameIsKeptAndShownAfterARestart()
	{
		var m = Menu(1);
		m.PlayPressed();
		m.CharacterSelected(0);
		// RenameButtonPress focuses the field; the test types by setting text, then saves.
		m.RenameButtonPress(0);
		Assert.True(m.nameField[0].isFocused);
		m.nameField[0].text = "Brom";
		m.SaveTheNameEntered(0);
		// Reloading the menu builds new fields, so the name read back comes from the save, not
		// from the old field.
		Application.LoadLevel(1);
		EngineHost.Step(2);
		Assert.Equal("Brom", Find<MainMenuTalvorix>().nameField[0].text);
		Clean();
	}

	[Fact]
	public void Delete_NoKeepsTheCharacterYesEmptiesTheSlot()
	{
		var m = Menu(1, () => PlayerPrefsElite.SetInt("CHARACTER3_Level", 5));
		m.PlayPressed();
		m.CharacterSelected(0);
		// Deleting first asks through the yes/no popup, which fades in within 0.5 s.
		m.CharacterDelete(0);
		Run(0.5f);
		var pop = YesNoPopUp._instance;
		Assert.Equal("Are you sure you want to delete this character? All progress will be lost!", pop.TextMessage.text);
		Assert.Equal(1, pop.GetComponent<CanvasGroup>().alpha, 2);
		// No fades the popup out and leaves the save alone: class 1 and level 5 stay.
		pop.PressedNO();
		Run(0.5f);
		Assert.Equal(0, pop.GetComponent<CanvasGroup>().alpha, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER3_Class"));
		Assert.Equal("level 5", m.LevelTexts[0].text);
		m.CharacterDelete(0);
		// Yes acts at once with no wait: the class becomes -1, the SLOT flag 0, the fields show
		// defaults and Play is disabled.
		pop.PressedYes();
		Assert.Equal("Character has been Deleted!", Msg);
		Assert.Equal("enter name", m.nameField[0].text);
		Assert.Equal("level 1", m.LevelTexts[0].text);
		Assert.Equal(-1, PlayerPrefs.GetInt("CHARACTER3_Class"));
		Assert.Equal(0, PlayerPrefs.GetInt("CHARACTER3_SLOT"));
		Assert.False(m.PlayButton.GetComponent<Button>().interactable);
		Clean();
	}

	[Fact]
	public void ExtraSlot_UnpaidStaysCoveredPaidIsUnlocked()
	{
		var m = Menu();
		Assert.True(m.PurchaseSlots[0].activeSelf);
		// The product is not paid yet, so the store logs a failed purchase and the cover stays.
		m.PurchaseClicked(0);
		Assert.True(Logged("purchaseFailedEvent"));
		Assert.True(m.PurchaseSlots[0].activeSelf);
		// Marks the first slot's product paid, so the next click unlocks it.
		GoogleIAB.MarkPaidForTest("com.valmeria.hcsave1");
		m.PurchaseClicked(0);
		Assert.False(m.PurchaseSlots[0].activeSelf);
		Assert.Equal("Purchased Character Slot!", Msg);
		// After a reload the first slot stays open, read from the save, while the second, never
		// paid, is still covered.
		Application.LoadLevel(1);
		EngineHost.Step(2);
		Assert.False(Find<MainMenuTalvorix>().PurchaseSlots[0].activeSelf);
		Assert.True(Find<MainMenuTalvorix>().PurchaseSlots[1].activeSelf);
		Clean();
	}

	[Fact]
	public void RateAndLinks_OpenTheirPagesOrSayThereIsNoNetwork()
	{
		var m = Menu();
		// While the host reports no internet, RateMe only logs no network; OpenURL here prints a
		// line starting OpenURL:, so no such line means nothing was opened.
		m.RateMe();
		Assert.True(Logged("no network"));
		Assert.False(Logged("OpenURL"));
		// Once reachable, the rate page opens, and both website buttons pass their link straight
		// through.
		EngineHost.InternetReachable = true;
		m.RateMe();
		Assert.Contains(EngineHost.Output, l => l.StartsWith("OpenURL: https://play.google.com/"));
		m.OpenWebsite("https://example.com/game");
		Find<OptionsUI>().OpenURL("https://example.com/news");
		Assert.Contains("OpenURL: https://example.com/game", EngineHost.Output);
		Assert.Contains("OpenURL: https://example.com/news", EngineHost.Output);
		Clean();
	}

	[Fact]
	public void ClearAllSaves_EverySlotIsEmpty()
	{
		var m = Menu(2, () => { PlayerPrefsElite.SetString("CHARACTER3_CharacterName", "Cai"); PlayerPrefsElite.SetInt("CHARACTER3_Level", 3); });
		Assert.Equal("Cai", m.nameField[0].text);
		// ClearPrefs is on the MainMenu component; the reload then rereads every slot from the
		// emptied saves.
		Find<MainMenu>().ClearPrefs();
		Application.LoadLevel(1);
		EngineHost.Step(2);
		m = Find<MainMenuTalvorix>();
		Assert.All(m.nameField, f => Assert.Equal("enter name", f.text));
		Assert.All(m.LevelTexts, t => Assert.Equal("level 1", t.text));
		m.PlayPressed();
		m.CharacterSelected(0);
		// An emptied slot cannot be played until a class is chosen.
		Assert.False(m.PlayButton.GetComponent<Button>().interactable);
		Clean();
	}

	[Fact]
	public void EnterGameScene_SavedHeroAreaNameWeatherAndMusic()
	{
		// The arguments are read below as level 5, class 3 (Mage) and difficulty 1; an EXP booster
		// flag of 1 gives the 1.1 multiplier.
		var h = Enter(5, 3, 1, () => { PlayerPrefsElite.SetInt("CHARACTER3_EXPBoost", 1); PlayerPrefsElite.SetInt("CHARACTER3_TotalKilledOnHard", 9); });
		Assert.Equal(1.1f, GameSettings._BonusEXP);
		Assert.Equal(9, GameSettings._TotalKilledOnHard);
		Assert.Equal(5, GameSettings._CurrentLevel);
		Assert.Equal(1, GameSettings._Difficulty);
		Assert.Equal(3, GameSettings._CurrentCharacterSlot);
		Assert.Equal("Mage(Clone)", h.name);
		foreach (string canvas in new[] { "MenuCanvas", "CharacterCanvas", "LevelCompleteCanvas", "InAppCanvas", "MSGUI_Canvas", "YesNoPopUp_Canvas" })
			Assert.NotNull(Obj(canvas));
		// Stage names are indexed from level 2, so level 5 shows name 3; this stage has rain, no
		// snow, and music on entry.
		Assert.True(Shows(StageInformation.instance.LevelNames[5 - 2]));
		Assert.True(Obj("Rain").activeSelf);
		Assert.False(Obj("Snow").activeSelf);
		Assert.True(Find<MusicManager>().GetComponent<AudioSource>().isPlaying);
		Clean();
	}

	[Fact]
	public void Move_WalksAtItsSpeedCameraFollowsNotWhileStunned()
	{
		var h = Enter(2);
		// Walking along x for one second should cover about the walking speed; 0.4 leaves room for
		// frame steps.
		float speed = h.GetComponent<CharacterMotor>().DefaultCharacterWalkingSpeed;
		Walk(1, 0, 1);
		Assert.InRange(h.transform.position.x, speed - 0.4f, speed + 0.4f);
		Assert.Equal(0, h.transform.position.z, 2);
		Assert.Equal(1, h.transform.forward.x, 2);
		// The camera stays on the hero's x and 5.5 units further along z.
		var cam = Find<CameraFollowPlayer>().transform.position;
		Assert.Equal(h.transform.position.x, cam.x, 2);
		Assert.Equal(h.transform.position.z + 5.5f, cam.z, 2);
		float x = h.transform.position.x;
		// While the stun lasts, half a second of input leaves x unchanged to three decimals.
		h.GetComponent<BuffManager>().AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Stun, 0, 0, 1f, 1f, null, 5, h, BuffManager.BuffPosition.Center);
		Walk(1, 0, 0.5f);
		Assert.Equal(x, h.transform.position.x, 3);
		Clean();
	}

	// The warrior swings at reach, the mage's bolt flies to its target, neither hits behind; presses chain the combo 1, 2, 3, 1.
	[Theory]
	[InlineData(1, 1.5f)]
	[InlineData(3, 5f)]
	public void Attack_ComboHitsTheEnemyInFront(int cls, float distance)
	{
		// One enemy ahead at +z within the class's reach (1.5 for Warrior, 5 for Mage), another
		// 1.5 behind to show the attack does not land there.
		var h = Enter(5, cls);
		var e = Enemy(new Vector3(0, 0, distance));
		var behind = Stats(Enemy(new Vector3(0, 0, -1.5f)));
		// A huge accuracy removes misses, so the first hit always lands.
		Stats(h).Accuracy = 1000;
		int hp = Stats(e).GetHP();
		var ui = h.GetComponent<PlayerCharacterUI>();
		var ids = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			// One frame after the press AttackID holds the combo step; 0.5 s lets that step finish
			// before the next press, and the fourth press wraps to 1.
			EngineHost.PressButton("Attack");
			EngineHost.Step();
			ids.Add(ui.AttackID);
			Run(0.5f);
			if (i == 0) Assert.True(Stats(e).GetHP() < hp);
		}
		Assert.Equal(new[] { 1, 2, 3, 1 }, ids);
		Assert.Equal(behind.MaxHP, behind.GetHP());
		Clean();
	}

	[Fact]
	public void Skills_ManaCooldownAreaDamageBuffAndNeedMana()
	{
		var h = Enter(5);
		var e = Enemy(new Vector3(0, 0, 2));
		var s = Stats(h);
		s.Accuracy = 1000;
		var sk = Find<SkillChooser>();
		var skills = sk.skillholder.GetComponentsInChildren<Skill>();
		int mp = s.GetMP(), hp = Stats(e).GetHP();
		EngineHost.PressButton("SpecialAttack1");
		// The cost is taken in the press frame and the chooser stays locked until the cooldown
		// ends, which it has by 1.6 s.
		EngineHost.Step();
		Assert.Equal(mp - skills[0].manaCost, s.GetMP());
		Assert.False(sk.canUseSkill);
		Run(1);
		Assert.True(Stats(e).GetHP() < hp);
		Run(0.6f);
		Assert.True(sk.canUseSkill);
		int defence = s.Defence;
		// Skill 2 raises defence by howMuchIsBuffed and, while it lasts, halves the walking speed.
		sk.RunSkill_2();
		Run(0.7f);
		Assert.Equal(defence + skills[1].howMuchIsBuffed, s.Defence);
		Assert.Equal(h.GetComponent<CharacterMotor>().DefaultCharacterWalkingSpeed / 2, h.GetComponent<CharacterMotor>().CharacterWalkingSpeed);
		Run(3);
		// The charge: a rectangular area ahead that stuns what it hurts, and a dash forward.
		var e2 = Enemy(new Vector3(0, 0, 3));
		hp = Stats(e2).GetHP();
		sk.RunSkill_3();
		Run(0.7f);
		Assert.True(Stats(e2).GetHP() < hp);
		Assert.True(e2.GetComponent<CharacterSystem>().Stunned);
		// The dash ends the hero between z 3 and 4, at or past the struck enemy.
		Assert.InRange(h.transform.position.z, 3f, 4f);
		Run(3);
		// With mana emptied, skill 1 only shows Need Mana and starts no cooldown.
		s.ReduceMP(s.GetMP());
		sk.RunSkill_1();
		Assert.True(Shows("Need Mana"));
		Assert.True(sk.canUseSkill);
		Clean();
	}

	[Fact]
	public void EnemySpawning_AppearsNearLeavesWhenAwayUniqueAnnouncedHouseSwitchedOff()
	{
		Enter(5);
		var sp = Find<EnemySpawnerManager>();
		// Prefix off and unique certain: spawns are all normal, and a kill brings the unique.
		sp.ChanceOfSpawnPrefix[0] = 0;
		sp.ChanceOfSpawnUnique[0] = 100;
		// Nothing spawns while the hero is away; moving to z 12 fills the spawner with its normal
		// list within two frames.
		Assert.Empty(LiveEnemies());
		int normal = sp.NormalEnemy.Count, total = EnemyCounter._instance.GetTotalEnemiesInLevel();
		Hero.transform.position = new Vector3(0, 0, 12);
		EngineHost.Step(2);
		Assert.Equal(normal, LiveEnemies().Count);
		// The kill spawns the unique, announced by name, which adds one to the level's enemy
		// total.
		Kill(LiveEnemies()[0]);
		Assert.True(Shows(Stats(ExampleGame.UniqueEnemy).EnemyName + " Spawned!"));
		Assert.Equal(total + 1, EnemyCounter._instance.GetTotalEnemiesInLevel());
		// At z -30 the normal ones leave; back at z 12 the same number come again.
		Hero.transform.position = new Vector3(0, 0, -30);
		EngineHost.Step(2);
		Assert.DoesNotContain(LiveEnemies(), g => g.name == ExampleGame.Enemy.name + "(Clone)");
		Hero.transform.position = new Vector3(0, 0, 12);
		EngineHost.Step(2);
		Assert.Equal(normal, LiveEnemies().Count(g => g.name == ExampleGame.Enemy.name + "(Clone)"));
		// The house's DisableSpawner switches its spawner off.
		Application.LoadLevel(3);
		EngineHost.Step(3);
		// In the house the spawner is inactive, so the hero near it finds no enemies.
		Assert.False(Obj("EnemySpawner").activeInHierarchy);
		Hero.transform.position = new Vector3(0, 0, 10);
		EngineHost.Step(2);
		Assert.Empty(LiveEnemies());
		Clean();
	}

	// A plain goblin charges a round area (bleed), the prefix one a rectangle ahead (cold).
	[Theory]
	[InlineData(false, "EnemyCircle")]
	[InlineData(true, "EnemyRect")]
	public void EnemyAI_ChasesAttacksChargesSummonsAndWalksHome(bool prefix, string area)
	{
		var h = Enter(5);
		var e = (GameObject)Object.Instantiate(prefix ? ExampleGame.PrefixEnemy : ExampleGame.Enemy, new Vector3(0, 0, 6), Quaternion.identity);
		// No specials at first: within 3 s the enemy closes to 1.5-2.1 units and hurts the hero
		// with normal attacks.
		Stats(e).HowOftenIsSpecialAttackInPercentage = 0;
		int hp = Stats(h).GetHP();
		Run(3);
		Assert.InRange(Vector3.Distance(e.transform.position, h.transform.position), 1.5f, 2.1f);
		Assert.True(Stats(h).GetHP() < hp);
		// Specials now always: within 2 s it charges, showing its area, summoning a lava pool and
		// raising the enemy total by one.
		Stats(e).HowOftenIsSpecialAttackInPercentage = 100;
		var charge = e.GetComponent<ChargeAttacks>();
		int total = EnemyCounter._instance.GetTotalEnemiesInLevel();
		RunUntil(() => charge.isCharging, 2);
		Assert.NotNull(Obj(area));
		Assert.NotNull(Obj("LavaPool"));
		Assert.Equal(total + 1, EnemyCounter._instance.GetTotalEnemiesInLevel());
		hp = Stats(h).GetHP();
		// When the charge ends the area is gone and has hurt the hero.
		RunUntil(() => !charge.isCharging, 2);
		Assert.Null(Obj(area));
		Assert.True(Stats(h).GetHP() < hp);
		// Once the area's debuff is over, the summoned pool burns whoever steps in; then it goes.
		e.GetComponent<AICharacterController>().enabled = false;
		h.transform.position = new Vector3(0, 0, -40);
		Run(2.5f);
		hp = Stats(h).GetHP();
		h.transform.position = Obj("LavaPool").transform.position;
		Run(0.2f);
		Assert.True(Stats(h).GetHP() < hp);
		// With the AI back and the hero 40 units away, after 4 s the pool is gone and the enemy
		// stands within 0.2 of its spawn point at z 6.
		e.GetComponent<AICharacterController>().enabled = true;
		h.transform.position = new Vector3(0, 0, -40);
		Run(4);
		Assert.Null(Obj("LavaPool"));
		Assert.InRange(Vector3.Distance(e.transform.position, new Vector3(0, 0, 6)), 0, 0.2f);
		Clean();
	}

	[Fact]
	public void EnemyDeath_DropsLootGivesExpCountsAndRespawns()
	{
		Enter(5);
		var sp = Find<EnemySpawnerManager>();
		// Only normal enemies spawn here.
		sp.ChanceOfSpawnPrefix[0] = sp.ChanceOfSpawnUnique[0] = 0;
		Hero.transform.position = new Vector3(0, 0, 12);
		EngineHost.Step(2);
		var e = LiveEnemies()[0];
		var drops = e.GetComponent<LootDropSystem>();
		// Removes the chance of no drop, so the kill always drops something.
		drops.NothingDropChance[0] = 0;
		// Snapshot before the kill: loot is whatever is new afterwards and named as a clone of a
		// possible drop.
		var before = EngineHost.SceneObjects().ToList();
		int exp = Stats(e).GetExpGiven();
		Kill(e);
		// The hero's EXP equals the enemy's reward, so it starts from 0.
		Assert.Equal(exp, Stats(Hero).EXP);
		Assert.Equal(1, EnemyCounter._instance.GetTotalEnemiesKilled());
		var loot = EngineHost.SceneObjects().Except(before).Where(g => drops.PossibleItemDrops1.Any(p => p.name + "(Clone)" == g.name)).ToList();
		Assert.InRange(loot.Count, drops.NumberOfPossibleDrops[0].x, drops.NumberOfPossibleDrops[0].y);
		Run(2);
		// After 2 s the body is destroyed (a destroyed GameObject tests false) and the spawner has
		// brought the count back.
		Assert.False(e);
		Assert.Equal(sp.NormalEnemy.Count, LiveEnemies().Count);
		// A blow that takes exactly the HP left kills too.
		var last = LiveEnemies()[0];
		Stats(last).ReduceHP(Stats(last).GetHP());
		Assert.True(last.GetComponent<CharacterSystem>().IsDead);
		Clean();
	}

	// The lose screen offers a respawn for level x 100 gold, which revives only when it can be paid.
	[Theory]
	[InlineData(500, true)]
	[InlineData(50, false)]
	public void HeroDeath_LoseScreenAndPaidRespawn(int gold, bool revives)
	{
		// The hero is level 1, so by the rule above the price is 100 gold.
		var h = Enter(5, 1, 0, () => Gold(gold));
		var e = Enemy(new Vector3(0, 0, 3));
		// Music off, sounds on: the game-over loop plays, and a revival stops it.
		GameSettings._Options_MusicEnabled = false;
		// One huge hit kills the hero and sets game over; after 3 s the lose screen is fully
		// scaled in.
		e.GetComponent<CharacterAttack>().DoDamageNormal(h, 100000);
		Assert.True(h.GetComponent<CharacterSystem>().IsDead);
		Assert.True(GameSettings._GameOver);
		Run(3);
		var end = EndOfLevelUI._EndOfLevel;
		Assert.Equal(1, end.LoseScreen.localScale.x, 2);
		Assert.Equal(gold.ToString(), end.TotalGoldText.text);
		Assert.Equal("RESPAWN HERE\n100 gold", end.ResapwnTextBTN.text);
		// Yellow when the gold covers the price, grey otherwise: 500 can pay, 50 cannot.
		Assert.Equal(revives ? Color.yellow : Color.grey, end.ResapwnTextBTN.color);
		// With 500 the hero revives at full HP with 400 gold and game over cleared; with 50
		// nothing changes and HP stays 0.
		end.RespawnHereBTN();
		Run(2.5f);
		Assert.Equal(!revives, h.GetComponent<CharacterSystem>().IsDead);
		Assert.Equal(!revives, GameSettings._GameOver);
		Assert.Equal(revives ? gold - 100 : gold, Bag.GetGold());
		Assert.Equal(revives ? Stats(h).MaxHP : 0, Stats(h).GetHP());
		// The third AudioSource is the game-over loop.
		Assert.Equal(!revives, h.GetComponents<AudioSource>()[2].isPlaying);
		Clean();
	}

	[Fact]
	public void ExpAndLevelUp_KillsFillTheBarAndRaiseTheLevel()
	{
		Enter(5);
		var s = Stats(Hero);
		// Kills needed to pass 25 EXP; for example with 10 per kill, 25 / 10 + 1 = 3 kills for 30
		// EXP.
		int each = Stats(ExampleGame.Enemy).EXP_GivenForKillNormal, kills = 25 / each + 1;
		Kill(Enemy(new Vector3(0, 0, 3)));
		Assert.Equal(each + "/25", CharacterHUD.instance.EXPText.text);
		// Each extra enemy is one unit further along x so they do not stack.
		for (int i = 1; i < kills; i++) Kill(Enemy(new Vector3(i, 0, 3)));
		Assert.Equal(2, s.Level);
		Assert.Equal("2", CharacterHUD.instance.LevelText.text);
		// The rest carries into the next bar of 100: in the example 30 - 25 = 5 gives 5/100.
		Assert.Equal(kills * each - 25 + "/100", CharacterHUD.instance.EXPText.text);
		Assert.True(Shows("Level Up!"));
		// One level up gives 3 status points and saves the level under the slot-3 keys.
		Assert.Equal(3, s.StatusPoints);
		Assert.Equal(2, PlayerPrefs.GetInt("CHARACTER3_Level"));
		Clean();
	}

	[Fact]
	public void Pickups_OrbsGoldPotionItemAndDroppedCoinsAreCollected()
	{
		var h = Enter(5);
		var s = Stats(h);
		// HP down to 1 and mana to 0 so every orb and potion shows.
		s.ReduceHP(s.GetHP() - 1);
		s.ReduceMP(s.GetMP());
		int coin = ExampleGame.GoldCoin.GetComponentInChildren<GoldPickup>().Gold;
		Func<GameObject, Vector2> potency = g => g.GetComponent<ItemPickUp>().PotencyMinMax[0];
		// 1.2 s to the left collects the item dropper's coins: Number times one coin's gold.
		Walk(-1, 0, 1.2f);
		Assert.Equal(ExampleGame.ItemDropper.GetComponent<ItemsDroperPack>().Number * coin, Bag.GetGold());
		int dropped = Bag.GetGold();
		// 4.6 s to the right collects each orb, the coin, the potion and the item, all gone from
		// the scene afterwards.
		Walk(1, 0, 4.6f);
		foreach (string p in new[] { "HealthOrb", "ManaOrb", "ExpOrb", "GoldOrb", "GoldCoin", "HealthPotion", "ItemLoot" })
			Assert.Null(Obj(p));
		// Potency ranges are read with an exclusive top, x to y - 1; gold is the dropped coins
		// plus one coin plus a gold orb.
		Assert.InRange(Bag.GetGold(), dropped + coin + potency(ExampleGame.GoldOrb).x, dropped + coin + potency(ExampleGame.GoldOrb).y - 1);
		Assert.InRange(s.EXP, potency(ExampleGame.ExpOrb).x, potency(ExampleGame.ExpOrb).y - 1);
		// HP gains at least the health orb's and potion's minimums on top of the 1 left, capped at
		// MaxHP.
		Assert.InRange(s.GetHP(), 1 + potency(ExampleGame.HealthOrb).x + potency(ExampleGame.HealthPotion).x, s.MaxHP);
		Assert.InRange(s.GetMP(), potency(ExampleGame.ManaOrb).x, s.MaxMP);
		Assert.Equal(new[] { ExampleGame.ItemLoot.GetComponent<ItemPickUp>().ItemObject }, Bag.GetInventoryList());
		Clean();
	}

	[Fact]
	public void BuffsAndDebuffs_StealthMakesASureCritAndStealLifeHeals()
	{
		// Class 2 is Archer, whose skill 2 gives stealth.
		var h = Enter(5, 2);
		var e = Enemy(new Vector3(0, 0, 3));
		var s = Stats(h);
		// No crit chance and sure hits: a crit marker can then only come from stealth.
		s.CryticalHitChance = 0;
		s.Accuracy = 1000;
		var icons = PlayerBuffIconSystem._instance.ObjectToParentTo.transform;
		int before = icons.childCount;
		Find<SkillChooser>().RunSkill_2();
		Run(0.7f);
		var b = h.GetComponent<BuffManager>();
		Assert.True(b.StealthMode);
		Assert.Equal(before + 1, icons.childCount);
		// The hit out of stealth shows its damage with ! and ends stealth.
		int dealt = e.GetComponent<CharacterStatus>().ApplayDamage(10, h);
		Assert.True(Shows(dealt + "!"));
		Assert.False(b.StealthMode);
		// From 1 HP the StealLife debuff heals the hero by 20, to 21.
		s.ReduceHP(s.GetHP() - 1);
		e.GetComponent<BuffManager>().AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.StealLife, 0, 50, 1f, 1f, null, 40, h, BuffManager.BuffPosition.Center);
		Assert.Equal(21, s.GetHP());
		Assert.True(Shows("20HP"));
		// Two overlapping stealths: each timer stops its own particle.
		b.AddBuffEffect(BuffManager.WhatIsBuffedEnum.Stealth, 0, 0, 1f, ExampleGame.Aura, BuffManager.BuffPosition.Center, ExampleGame.Icon);
		Run(0.5f);
		b.AddBuffEffect(BuffManager.WhatIsBuffedEnum.Stealth, 0, 0, 1f, ExampleGame.Aura, BuffManager.BuffPosition.Center, ExampleGame.Icon);
		// The two stealths start 0.5 s apart; 1.1 s after the first, only the first's aura has
		// stopped, and stealth still holds.
		Run(0.6f);
		var auras = b.ParticlePositions[1].transform.Cast<Transform>().Select(t => t.GetComponent<ParticleSystem>()).ToList();
		Assert.Equal(new[] { false, true }, auras.Skip(auras.Count - 2).Select(p => p.enableEmission));
		Assert.True(b.StealthMode);
		Clean();
	}

	[Fact]
	public void WinAStage_RewardsKillsRankThenNextLevel()
	{
		var h = Enter(7);
		// Walking down for 2.3 s reaches the stage's end, which ends the game as a win.
		Walk(0, -1, 2.3f);
		Assert.True(GameSettings._GameOver);
		Run(2.2f);
		var end = EndOfLevelUI._EndOfLevel;
		Assert.Equal(1, end.WinScreen.localScale.x, 2);
		var sp = Find<EnemySpawnerManager>();
		// The stats read 35 and 70 (70 being the gold the bag now holds), 0 kills of normal
		// enemies plus respawns, and Normal; the hero is now level 2.
		Assert.Equal(new[] { "35", "70", "0/" + (sp.NormalEnemy.Count + sp.AmountOfRespawns[0]), "Normal" }, end.statNumbers.Select(t => t.text));
		Assert.Equal(70, Bag.GetGold());
		Assert.Equal(2, Stats(h).Level);
		// Stage 4 is unlocked for slot 3, and 2 s later the rank F is saved as 0.
		Assert.Equal(4, PlayerPrefs.GetInt("StagesUnlocked_Slot3"));
		Run(2);
		Assert.Equal("F", end.rankTXT.text);
		Assert.Equal(0, PlayerPrefs.GetInt("STAGE_Slot3_RankLevel4_1"));
		// NextLevel loads level 8 and saves it as the current level.
		Find<LevelChooser>().NextLevel();
		RunUntil(() => Application.loadedLevel == 8 && Hero, 5);
		Assert.Equal(8, PlayerPrefs.GetInt("STAGE_CurrentLevel"));
		Clean();
	}

	[Fact]
	public void Pause_TimeStopsWindowStillMovesSettingsPageAndResume()
	{
		var h = Enter(5);
		var p = Find<PauseUI>();
		// Pausing sets time scale 0 at once, so 1.1 s of walking moves nothing while the overlay
		// and window are already up.
		p.PauseGame(true);
		Assert.Equal(0, Time.timeScale);
		float z = h.transform.position.z;
		Walk(0, 1, 1.1f);
		Assert.Equal(z, h.transform.position.z, 3);
		Assert.Equal(1, p._blackOverlay_CanvasGroup.alpha, 2);
		Assert.True(p._pauseWindow_CanvasGroup.interactable);
		// The settings page still fades in within 0.6 s although time scale is 0.
		p.ToggleToSettings(true);
		Run(0.6f);
		Assert.Equal(1, p.SettingsScreen_CanvasGroup.alpha, 2);
		Assert.Equal(0, p.MainScreen_CanvasGroup.alpha, 2);
		Assert.False(p.MainScreen_CanvasGroup.interactable);
		// Resuming restores time scale 1, and walking moves the hero again.
		p.PauseGame(false);
		Assert.Equal(1, Time.timeScale);
		Walk(0, 1, 0.5f);
		Assert.True(h.transform.position.z > z + 2);
		// Replay reloads the stage at its difficulty through the loader.
		p.PauseGame(true);
		p.ReplyLevel();
		RunUntil(() => Application.loadedLevel == 0, 3);
		RunUntil(() => Application.loadedLevel == 5 && Hero, 5);
		// Time scale is back at 1 after the reload.
		Assert.Equal(1, Time.timeScale);
		Clean();
	}

	[Fact]
	public void OptionsAndHelp_TabsMessagesHelpPagesSlidersAndStageHelp()
	{
		Menu();
		var o = Find<OptionsUI>();
		// The options panel slides to y 0 and fades in; a category change fades its window in and
		// the old one out.
		o.OpenCloseOptions(true);
		Run(0.6f);
		Assert.Equal(0, o.optionsMenu.anchoredPosition.y, 1);
		Assert.Equal(1, o.OptionFade.alpha, 2);
		o.ChangeCategory(1);
		Run(0.6f);
		Assert.Equal(1, o.CategoryWindows[1].alpha, 2);
		Assert.Equal(0, o.CategoryWindows[0].alpha, 2);
		// Without sign-in the leaderboard shows a message instead.
		o.ShowLeaderboard();
		Assert.Equal("Google Play Services Unavailable, Player is not signed in", Msg);
		o.RestorePurchases();
		Assert.Equal("Restoring Purchases...!", Msg);
		var help = Find<HelpUI>();
		help.OpenCloseOptions(true);
		// Help pages work the same way; page 2 holds the town text.
		help.ChangeCategory(2);
		Run(0.6f);
		Assert.Equal(1, help.CategoryWindows[2].alpha, 2);
		Assert.Equal(0, help.CategoryWindows[0].alpha, 2);
		Assert.Equal("Buy and sell gear and potions in town.", help.CategoryWindows[2].GetComponentInChildren<Text>().text);
		var set = Find<SettingUI>();
		set.Initialize();
		// The Slider raises no change event in this host, so the handler is called after setting
		// the value.
		set.transform.Find("SliderPanel").Find("Music").GetComponent<Slider>().value = 0.25f;
		set.MusicSliderValueChange();
		Assert.Equal(0.25f, set.MusicVolume);
		// Stage 4 on Hard opens its help overlay by itself.
		Enter(4, 1, 1);
		var overlay = Find<HelpOverlayScreenUI>();
		// The overlay fades in within 0.6 s and out again as long after TurnOffHelpScreen.
		Run(0.6f);
		Assert.Equal(1, overlay.HelpScreenCanvas.alpha, 2);
		overlay.TurnOffHelpScreen();
		Run(0.6f);
		Assert.Equal(0, overlay.HelpScreenCanvas.alpha, 2);
		Clean();
	}

	[Fact]
	public void EquipmentShop_ClassItemsPricesBuyNotEnoughAndGemShop()
	{
		Enter(2, 1, 0, () => Gold(1000));
		// Reads a shop's item list from a Resources prefab by path.
		Func<string, List<GameObject>> shop = path => ((GameObject)Resources.Load(path)).GetComponent<InventoryList>().ListOfAllEquipableItems;
		Func<GameObject, EquipmentStats> es = g => g.GetComponent<EquipmentStats>();
		var list = shop("ShopInventoryList/Normal/WarriorInv");
		var t = TownUI._instance;
		t.OpenCloseShop(true);
		Run(0.6f);
		// The first page shows the first five items of the Normal warrior list with their prices.
		Assert.Equal(list.Take(5).Select(g => es(g).Name), t.NamesEquipmentList.Select(x => x.text));
		Assert.Equal(list.Take(5).Select(g => es(g).GoldValue.ToString()), t.CostOfItems.Select(x => x.text));
		Assert.All(list.Take(5), g => Assert.Equal(CharacterStats.CharacterClass.Warrior, es(g).RequiredCharacterClass));
		Assert.Equal("1,000", t.TotalGoldText.text);
		t.BuyConfirmShow(1);
		// Buying item 1 shows its name beside an empty current slot.
		Assert.Equal(es(list[1]).Name, t.NewBuyGoldArmorNameText.text);
		Assert.Equal("Empty", t.CurrentBuyGoldArmorNameText.text);
		// Buying takes the price and saves the bag as item names under InventoryItemList_Slot3.
		t.BuyItem();
		Assert.Equal("Item Bought!", Msg);
		Assert.Equal(1000 - es(list[1]).GoldValue, Bag.GetGold());
		Assert.Equal(new[] { list[1].name }, PlayerPrefsElite.GetStringArray("InventoryItemList_Slot3"));
		// With no gold left the next buy fails and the bag keeps its single item.
		Bag.RemoveGold(Bag.GetGold());
		t.BuyConfirmShow(0);
		t.BuyItem();
		Assert.Equal("Not Enough Gold!", Msg);
		Assert.Single(Bag.GetInventoryList());
		// Only toggle 2 on, then Armor: the page starts at item 10.
		for (int i = 0; i < 5; i++) t.BuyCategories[i].isOn = i == 2;
		t.CategoryChange("Armor");
		Assert.Equal(es(list[10]).Name, t.NamesEquipmentList[0].text);
		Assert.Equal(es(list[10]).GoldValue.ToString(), t.CostOfItems[0].text);
		// Beating a difficulty brings that difficulty's items.
		GameSettings._CurrentDifficultyUnlocked = 1;
		t.OpenCloseShop(true);
		Assert.Equal(es(shop("ShopInventoryList/Hard/WarriorInv")[10]).Name, t.NamesEquipmentList[0].text);
		Assert.NotEqual(es(list[10]).Name, t.NamesEquipmentList[0].text);
		// Page 2 is paid in gems; with none the buy fails and the gem shop opens within 0.4 s.
		t.changePage(2);
		t.BuyConfirmShow(0);
		t.BuyItem();
		Assert.Equal("Not Enough Gems! Please buy gems.", Msg);
		Run(0.4f);
		Assert.Equal(1, IAPUI._instance.GetComponent<CanvasGroup>().alpha, 2);
		Clean();
	}

	[Fact]
	public void Sell_BagPricesOneItemEverythingAndNothingToSell()
	{
		Enter(2);
		var items = new[] { ExampleGame.Items[1], ExampleGame.Items[5], ExampleGame.Items[7] };
		// Sell price is half the gold value rounded down: 200 to 100, 125 to 62, 321 to 160, 322
		// in all.
		int[] price = { 200, 125, 321 }, sell = { 100, 62, 160 };
		for (int i = 0; i < 3; i++)
		{
			items[i].GetComponent<EquipmentStats>().GoldValue = price[i];
			Bag.AddItemToInventorySave(items[i]);
		}
		var t = TownUI._instance;
		t.OpenCloseShop(true);
		t.changePage(1);
		Run(0.6f);
		Assert.Equal("322", t.SellTotalPrice.text);
		// A fourth, empty slot shows 0.
		Assert.Equal(new[] { "100", "62", "160", "0" }, t.PricingSellingEquipment.Take(4).Select(x => x.text));
		t.SellConfirmShow(1);
		Assert.Equal("62", t.SellConfirmGoldText.text);
		// Selling item 1 pays 62 and leaves two saved items; selling everything adds 100 + 160 for
		// 322.
		t.SellItem();
		Assert.Equal(62, Bag.GetGold());
		Assert.Equal(2, PlayerPrefsElite.GetStringArray("InventoryItemList_Slot3").Length);
		t.SellEverythingBTN();
		Assert.Equal("Everything sold!", Msg);
		Assert.Equal(322, Bag.GetGold());
		Assert.Empty(PlayerPrefsElite.GetStringArray("InventoryItemList_Slot3"));
		// A second sell-all finds nothing and changes no gold.
		t.SellEverythingBTN();
		Assert.Equal("Nothing to sell!", Msg);
		Assert.Equal(322, Bag.GetGold());
		Clean();
	}

	[Fact]
	public void PotionShop_CountsLimitBoughtFullAndNotEnoughGold()
	{
		Enter(2, 1, 0, () => Gold(1000));
		var t = TownUI._instance;
		var hud = CharacterHUD.instance;
		t.OpenClosePotionShop(true);
		// Large health potion, index 2: 1 of 3 owned, 400 each.
		Assert.Equal("1/3", t.PotionsAmount[2].text);
		Assert.Equal("400", t.PotionsPricesList[2].text);
		t.BuyPotionConfirmShow(2);
		Assert.Equal("Large Health Potion", t.CurrentPotionName.text);
		Assert.True(t.BuyPotionButton.activeSelf);
		// Two buys reach 3/3 and take 800 of the 1000, leaving 200.
		t.BuyPotion();
		Assert.Equal("Potion Bought!", Msg);
		Assert.Equal("2/3", t.CurrentPotionAmount.text);
		t.BuyPotion();
		Assert.Equal("3/3", t.PotionsAmount[2].text);
		Assert.Equal(200, Bag.GetGold());
		// 200 cannot pay 400; with 1000 more the stock is full and nothing is charged, leaving
		// 1200.
		t.BuyPotion();
		Assert.Equal("Not enough gold!", Msg);
		Bag.AddGold(1000);
		t.BuyPotion();
		Assert.Equal("Potions Full!", Msg);
		Assert.Equal(1200, Bag.GetGold());
		Assert.Equal(3, hud.GetAmoutOfHealthPotions(2));
		// A full potion hides the buy button.
		t.BuyPotionConfirmShow(2);
		Assert.False(t.BuyPotionButton.activeSelf);
		// Potion 4 goes from 2/5 to 3/5, and the HUD counts it as mana potion 1.
		t.BuyPotionConfirmShow(4);
		t.BuyPotion();
		Assert.Equal(3, hud.GetAmoutOfManaPotions(1));
		Assert.Equal("3/5", t.PotionsAmount[4].text);
		Clean();
	}

	[Fact]
	public void GemShopAndConverter_UnpaidPacksAndAtMost150GemsConverted()
	{
		Enter(2, 1, 0, () => PlayerPrefsElite.SetInt("CHARACTER3_TotalGems", 400));
		var iap = IAPUI._instance;
		var g = iap.GetComponent<CanvasGroup>();
		Find<InAppOpener>().OpenGemShop();
		Run(0.4f);
		Assert.Equal(1, g.alpha, 2);
		Assert.Equal(1, iap.buttons[5].localScale.x, 2);
		// Pack 2 is not paid, so a failure with its product id is logged and gems stay 400.
		iap.buyGems(2);
		Assert.True(Logged("purchaseFailedEvent") && Logged("com.valmeria.hcgem3"));
		Assert.Equal(400, Bag.GetGems());
		iap.closeIAP();
		Run(0.4f);
		Assert.Equal(0, g.alpha, 2);
		Find<InAppOpener>().OpenConverter();
		// A full slider converts 150 gems, not all 400, at 1000 gold each: 150000 gold, 250 gems
		// left.
		iap.convertSlider.value = 1;
		iap.UpdateSlider();
		Assert.Equal("150", iap.GemValue.text);
		Assert.Equal("150000", iap.CoinValue.text);
		iap.CONVERT();
		Assert.Equal(250, Bag.GetGems());
		Assert.Equal(150000, Bag.GetGold());
		Assert.Equal("Sucessfully Converted 150000 Gold!", Msg);
		// 0.6 s lets the character screen show 150,000.
		Run(0.6f);
		Assert.Equal("150,000", CharacterUI._instance.TotalGoldText.text);
		iap.OpenConverter();
		// Half the slider is 75 gems; at 0 the conversion is refused and gems stay 250.
		iap.convertSlider.value = 0.5f;
		iap.UpdateSlider();
		Assert.Equal("75", iap.GemValue.text);
		iap.convertSlider.value = 0;
		iap.UpdateSlider();
		iap.CONVERT();
		Assert.Equal("Nothing to Convert!", Msg);
		Assert.Equal(250, Bag.GetGems());
		Clean();
	}

	// Each paid product is granted once: gems (after a scene change, so a second listener has come and gone), a bag, the
	// EXP booster (+10 % EXP from the next scene on, +20 gems) and ad removal (+20 gems).
	[Fact]
	public void PurchaseGrants_PaidByTheTestGivenOnceEach()
	{
		Enter(2);
		Application.LoadLevel(2);
		EngineHost.Step(5);
		GoogleIAB.MarkPaidForTest(InAppPurchases.GemsPack1);
		IAPUI._instance.buyGems(0);
		int gems = IAPUI._instance.GemsToBuy[0];
		Assert.Equal(gems, Bag.GetGems());
		Assert.Equal("You Have Bought " + gems + " Gems!", Msg);
		// A second buy of the same pack adds nothing.
		IAPUI._instance.buyGems(0);
		Assert.Equal(gems, Bag.GetGems());
		// Two bags come free, so the first one bought is bag 1 of this character (slot key 3).
		GoogleIAB.MarkPaidForTest(InAppPurchases.ExtraBagSlot1_Char3);
		CharacterUI._instance.BuyBag();
		Assert.Equal(3, GameSettings._BagsOwned);
		Assert.Equal("New Bag Unlocked! 30 Inventory Slots", Msg);
		GoogleIAB.MarkPaidForTest(InAppPurchases.EXPBooster_Char3);
		TownUI._instance.BuyEXPBoost();
		Assert.Equal("Bonus EXP 10% Activated for this Character!", Msg);
		Assert.False(TownUI._instance.EXPBOOST_BTN.GetComponent<Button>().interactable);
		// The booster's 20 gems arrive within 3.1 s.
		Run(3.1f);
		Assert.Equal(gems + 20, Bag.GetGems());
		GoogleIAB.MarkPaidForTest(InAppPurchases.RemoveAllAdverts);
		TownUI._instance.RemoveAdsBuy();
		// Buying ad removal twice saves the flag and grants 20 gems only once, even after a
		// further 3.1 s.
		TownUI._instance.RemoveAdsBuy();
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER_RemoveAds"));
		Run(3.1f);
		Assert.Equal(gems + 40, Bag.GetGems());
		Run(3.1f);
		Assert.Equal(gems + 40, Bag.GetGems());
		// The next scene reads the grants back.
		Application.LoadLevel(2);
		EngineHost.Step(5);
		Assert.Equal(3, GameSettings._BagsOwned);
		Assert.Equal(gems + 40, Bag.GetGems());
		// 20 EXP with the 10% booster gives 22.
		Hero.GetComponent<CharacterStatus>().ApplayEXP(20);
		Assert.Equal(22, Stats(Hero).EXP);
		Clean();
	}

	[Fact]
	public void CharacterScreen_GoldGemsBagMarksStatusPointsAndArmour()
	{
		Enter(2, 1, 0, () => Gold(1234));
		var cu = CharacterUI._instance;
		// Both texts update within 0.6 s; 1234 shows as 1,234.
		cu.UpdateGoldText();
		cu.UpdateGemsText();
		Run(0.6f);
		Assert.Equal("1,234", cu.TotalGoldText.text);
		Assert.Equal("0", cu.TotalGemsText.text);
		Func<GameObject, EquipmentStats> es = g => g.GetComponent<EquipmentStats>();
		var warrior = ExampleGame.Items.Where(g => es(g).RequiredCharacterClass == CharacterStats.CharacterClass.Warrior).ToList();
		// Three items in slots 1 to 3: a usable normal warrior item, a legendary warrior item
		// above level 1, and an archer item.
		Bag.AddItemToInventorySave(warrior.First(g => es(g).RequiredLevel <= 1 && es(g).currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Normal));
		Bag.AddItemToInventorySave(warrior.First(g => es(g).RequiredLevel > 1 && es(g).currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary));
		Bag.AddItemToInventorySave(ExampleGame.Items.First(g => es(g).RequiredCharacterClass == CharacterStats.CharacterClass.Archer && es(g).RequiredLevel <= 1));
		var ui = Find<InventoryUIManager>();
		ui.UpdateInventoryList(1);
		Func<int, int, Image> part = (slot, p) => ui.InventoryHolder.transform.GetChild(slot).GetChild(p).GetComponent<Image>();
		// Child 3 of a slot is the mark: Tick for the usable item, X for a level too high or the
		// wrong class.
		Assert.Equal(new[] { "Tick", "X", "X" }, new[] { 1, 2, 3 }.Select(i => part(i, 3).sprite.name));
		// Child 1 is the rarity frame: clear for normal, gold-orange for legendary; empty slot 4
		// shows no mark.
		Assert.Equal(0, part(1, 1).color.a);
		Assert.Equal(new Color(0.9921f, 0.7019f, 0.11764f, 1f), part(2, 1).color);
		Assert.Equal(0, part(4, 3).color.a);
		var s = Stats(Hero);
		int maxHp = s.MaxHP, melee = s.MeleeDMG;
		// One point in the second stat previews MaxHP + 10 without changing it; one STR point
		// raises melee by 2 and is saved.
		Assert.Equal(maxHp + 10, s.GetPossibleStats(new[] { 0, 1, 0, 0, 0 })[0]);
		Assert.Equal(maxHp, s.MaxHP);
		s.UpdateStatsAdded(new[] { 1, 0, 0, 0, 0 });
		Assert.Equal(melee + 2, s.MeleeDMG);
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER3_StatsAddedSTR"));
		var armour = Hero.GetComponentInChildren<ArmorStats2>();
		// AdditionalVIT starts at 1; set-up gives 3 armour defence, and unequipping the defaults
		// clears both.
		Assert.Equal(1, s.AdditionalVIT);
		armour.SetUpTheEquipment();
		Assert.Equal(3, s.TotalArmorDefence);
		armour.UnequipDefaultStats();
		Assert.Equal(0, s.TotalArmorDefence);
		Assert.Equal(0, s.AdditionalVIT);
		Clean();
	}

	[Fact]
	public void NotificationsAndMessages_DamageNumbersBarBannerAndPopup()
	{
		var h = Enter(5);
		var e = Enemy(new Vector3(0, 0, 3));
		Stats(h).Accuracy = 1000;
		Stats(h).CryticalHitChance = 0;
		// Zero defence, so 7 damage shows as 7.
		Stats(e).Defence = Stats(e).TotalArmorDefence = 0;
		var status = e.GetComponent<CharacterStatus>();
		// Damage numbers follow the option: off shows none, on shows 7.
		GameSettings._Options_DamageNumbersEnabled = false;
		status.ApplayDamage(7, h);
		Assert.False(Shows("7"));
		GameSettings._Options_DamageNumbersEnabled = true;
		status.ApplayDamage(7, h);
		Assert.True(Shows("7"));
		// A hit shows the enemy's panel with its name and HP fraction.
		Assert.True(CharacterHUD.instance.EnemyHealthPanel.activeSelf);
		Assert.Equal(Stats(e).EnemyName, CharacterHUD.instance.EnemyNameText.text);
		Assert.Equal((float)Stats(e).GetHP() / Stats(e).MaxHP, CharacterHUD.instance.EnemyHealthBar.fillAmount, 3);
		// The number is gone after 0.6 s.
		Run(0.6f);
		Assert.False(Shows("7"));
		// A 1 s message has faded to alpha 0 by 1.6 s.
		MSGSystem._instance.DisplayMSG("Welcome!", 1f, Color.white);
		Assert.True(Shows("Welcome!"));
		Run(1.6f);
		Assert.Equal(0, MSGSystem._instance.MSGText.color.a, 2);
		// The yes/no popup calls back only on Yes.
		var pop = YesNoPopUp._instance;
		// The popup calls AddGold with 5 on the hero only on Yes; No leaves gold at 0.
		pop.CreatePopUp("Take 5 gold?", h, "AddGold", 5);
		Assert.True(Shows("Take 5 gold?"));
		pop.PressedNO();
		Assert.Equal(0, Bag.GetGold());
		pop.CreatePopUp("Take 5 gold?", h, "AddGold", 5);
		pop.PressedYes();
		Assert.Equal(5, Bag.GetGold());
		Clean();
	}

	[Fact]
	public void SignsWorldCanvasAndTeleporter_HintButtonsAndTheHouse()
	{
		var h = Enter(2);
		var sign = Find<SignUI>();
		// 1.1 s left reaches the sign: its hint shows the sign's text, takes taps and its animator
		// is switched on.
		Walk(-1, 0, 1.1f);
		var hint = sign.hintObject;
		Assert.Equal(sign.singInformation, hint.transform.Find("HintText").GetComponent<Text>().text);
		Assert.True(hint.GetComponent<CanvasGroup>().interactable);
		Assert.True(hint.GetComponent<Animator>().GetBool("switchOn"));
		// Walking 2.4 s right leaves the sign, and 0.4 s later the shop and potion signs are up.
		Walk(1, 0, 2.4f);
		Assert.False(hint.GetComponent<CanvasGroup>().interactable);
		Run(0.4f);
		foreach (string b in new[] { "ShopSign", "PotionSign" })
		{
			Assert.Equal(1, Obj(b).GetComponent<CanvasGroup>().alpha, 2);
			Assert.True(Obj(b).GetComponent<Button>().interactable);
		}
		var door = Obj("HouseDoor").GetComponent<Teleporter>();
		// Down-left, then down, reaches the house door, which loads level 3 and saves the level
		// and its entrance id.
		Walk(-1, -1, 1.2f);
		Walk(0, -1, 1.0f);
		RunUntil(() => Application.loadedLevel == 3 && Hero, 5);
		Assert.Equal(3, PlayerPrefs.GetInt("STAGE_CurrentLevel"));
		Assert.Equal(door.EntranceID, PlayerPrefs.GetInt("STAGE_EntranceID"));
		EngineHost.Step(3);
		// The interior name is picked by the entrance id, at most 2.
		Assert.True(Shows(StageInformation.instance.InteriorNames[Math.Min(door.EntranceID, 2)]));
		Clean();
	}

	[Fact]
	public void Minimap_MarkersAboveObjectsAndTheViewportPlaced()
	{
		var h = Enter(2);
		EngineHost.Step();
		// The hero's marker quad sits 10 above it on layer 8 without a collider; the teleporter
		// has one too.
		var marker = h.transform.Cast<Transform>().Single(t => t.name == "Quad");
		Assert.Equal(h.transform.position.y + 10, marker.position.y, 3);
		Assert.Equal(8, marker.gameObject.layer);
		Assert.Null(marker.GetComponent<Collider>());
		Assert.Single(Find<Teleporter>().transform.Cast<Transform>(), t => t.name == "Quad");
		var cam = Find<MiniMapScaler>().MiniMapCamera;
		// The minimap camera is 200 by 200, 10 pixels from the left and top: at height 720 its
		// rect starts at y 510.
		Assert.Equal(new Rect(10, Screen.height - 210, 200, 200), cam.pixelRect);
		Assert.Equal("MiniMapSkin", Find<MiniMapScaler>().Skin.name);
		Clean();
	}

	[Fact]
	public void UiTweens_PulseFadeMoveSnapIconAndColour()
	{
		Menu();
		// Help pages snap to the next page after a swipe of more than a fifth of the screen.
		var snap = Find<ScrollRectSnap>();
		var page2 = snap.transform.GetChild(1).GetComponent<Animator>();
		// A swipe from 700 to 300 moves 400 pixels, over a fifth of the 1280 width (256), so the
		// view snaps to page 2 and scales it up.
		Swipe(700, 300);
		Assert.True(page2.GetBool("ScaleUp"));
		Assert.InRange(snap.GetComponent<RectTransform>().position.x, -481f, -478f);
		// Pages that open on the second one start there, and a swipe right goes back to the first.
		snap.DefaultScreen = 2;
		// A copy with DefaultScreen 2 starts on page 2 after 2 s; a swipe right goes back to page
		// 1 at x 0.
		var second = ((GameObject)Object.Instantiate(snap.gameObject)).GetComponent<ScrollRectSnap>();
		second.transform.position = Vector3.zero;
		Run(2);
		Assert.True(second.transform.GetChild(1).GetComponent<Animator>().GetBool("ScaleUp"));
		Assert.InRange(second.GetComponent<RectTransform>().position.x, -481f, -478f);
		Swipe(300, 700);
		Assert.True(second.transform.GetChild(0).GetComponent<Animator>().GetBool("ScaleUp"));
		Assert.False(second.transform.GetChild(1).GetComponent<Animator>().GetBool("ScaleUp"));
		Assert.InRange(second.GetComponent<RectTransform>().position.x, -1f, 1f);
		Enter(2);
		// The sign hint's fade runs from its first enable, and a restart replaces the running loop.
		Assert.False(Logged("target threw"));
		var hint = Find<alphatween>();
		hint.StartPulse();
		// Two starts leave one fade on the canvas group: DOTween.Kill returns how many tweens it
		// killed, here 1.
		hint.StartPulse();
		Assert.Equal(1, DG.Tweening.DOTween.Kill(hint.GetComponent<CanvasGroup>()));
		var pulse = TownUI._instance.pagebuttons[0].GetChild(0).GetComponent<pulsetween>();
		// The button pulse grows to 1.02-1.2 in 0.25 s and returns to 1 within 0.6 s of stopping.
		pulse.StartPulse();
		Run(0.25f);
		Assert.InRange(pulse.transform.localScale.x, 1.02f, 1.2f);
		pulse.StopPulse();
		Run(0.6f);
		Assert.Equal(1, pulse.transform.localScale.x, 3);
		// The screen transition has faded out and the shop sign has moved up.
		Assert.Equal(0, Find<ScreenTransition>().GetComponent<CanvasGroup>().alpha, 2);
		Assert.InRange(Obj("ShopSign").GetComponent<RectTransform>().anchoredPosition.y, 0.01f, 10);
		// The sign's glow pulses between its colour and colorChangeTo.
		var glow = Find<colorTween>().GetComponent<Image>();
		Assert.InRange(glow.color.b, 0.31f, 0.99f);
		// The added icon's fill is part-way at 0.5 s, it is fading at 1.2 s and destroyed by 1.6
		// s.
		PlayerBuffIconSystem._instance.AddIcon(ExampleGame.Icon, 1f);
		var icon = PlayerBuffIconSystem._instance.ObjectToParentTo.transform.Cast<Transform>().Last();
		Run(0.5f);
		Assert.InRange(icon.GetChild(0).GetComponent<Image>().fillAmount, 0.2f, 0.9f);
		Run(0.7f);
		Assert.True(icon.GetComponent<CanvasGroup>().alpha < 1);
		Run(0.4f);
		Assert.False(icon);
		Clean();
	}

	[Fact]
	public void MusicAndSounds_ResumesTogglesAndClicksOnlyWithSfx()
	{
		// A saved track time of 12.5 makes the music resume there, reaching volume 0.3 within 1.1
		// s.
		Enter(2, 1, 0, () => PlayerPrefs.SetFloat("CHARACTER_MusicTime", 12.5f));
		var music = Find<MusicManager>().GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.InRange(music.time, 12.5f, 13f);
		Run(1.1f);
		Assert.Equal(0.3f, music.volume, 2);
		var p = Find<PauseUI>();
		var click = p.button_sfx.GetComponent<AudioSource>();
		// Toggle 2 is music, toggle 3 sound effects; music off stops it while the click still
		// plays.
		p.GamePlayToggles[2].isOn = false;
		p.SettingsButtonFunction(2);
		Assert.False(music.isPlaying);
		Assert.True(click.isPlaying);
		p.GamePlayToggles[3].isOn = false;
		p.SettingsButtonFunction(3);
		click.Stop();
		// With effects off a click plays nothing.
		p.button_sfx.Clicked();
		Assert.False(click.isPlaying);
		// Leaving the town keeps the track's time for the next town scene.
		p.GamePlayToggles[2].isOn = true;
		p.SettingsButtonFunction(2);
		// With music back on, leaving the town 2 s later saves a time near 2.
		Run(2);
		Find<LevelChooser>().ChooseLevel(3);
		Assert.InRange(PlayerPrefs.GetFloat("CHARACTER_MusicTime"), 1.9f, 2.2f);
		// In the main menu a click follows the option saved there, not the one the game scene loaded.
		Application.LoadLevel(1);
		EngineHost.Step(5);
		var o = Find<OptionsUI>();
		o.OpenCloseOptions(true);
		o.ControlToggles[1].isOn = true;
		o.ControlButtonFunction(1);
		Assert.True(o.button_sfx.GetComponent<AudioSource>().isPlaying);
		Clean();
	}

	[Fact]
	public void SavesAndHelpers_SignedSaveDatesStagesCountsDirections()
	{
		Enter(6);
		// VerifyInt confirms the level saved through PlayerPrefsElite.
		Assert.True(PlayerPrefsElite.VerifyInt("CHARACTER3_Level"));
		var date = new DateTime(2024, 5, 17, 13, 45, 10, 123);
		// Dates are stored as a tick-count string and read back exactly; a key never saved reads
		// as DateTime.MaxValue.
		UniRatePlayerPrefs.SetDate("UniRateFirstUse", date);
		Assert.Equal(date.Ticks.ToString(), PlayerPrefs.GetString("UniRateFirstUse"));
		Assert.Equal(date, UniRatePlayerPrefs.GetDate("UniRateFirstUse"));
		Assert.Equal(DateTime.MaxValue, UniRatePlayerPrefs.GetDate("NeverSaved"));
		// Level 6 shows stage name 4 and counts 4 enemies, none killed yet.
		Assert.True(Shows(StageInformation.instance.LevelNames[GameSettings._CurrentLevel - 2]));
		Assert.Equal(4, EnemyCounter._instance.GetTotalEnemiesInLevel());
		Assert.Equal(0, EnemyCounter._instance.GetTotalEnemiesKilled());
		// Direction is a unit vector with x and y both √0.5 ≈ 0.7071 and z 0; Position's y is that
		// times the length 2, ≈ 1.4142.
		var v = new SphericalVector(0.5f, 0.5f, 2f);
		Assert.Equal(Mathf.Sqrt(0.5f), v.Direction.y, 4);
		Assert.Equal(Mathf.Sqrt(0.5f), v.Direction.x, 4);
		Assert.Equal(0, v.Direction.z, 4);
		Assert.Equal(2 * Mathf.Sqrt(0.5f), v.Position.y, 4);
		Clean();
	}
}
