// The rules the jobs rest on, each asserted on its real outcome; random draws are steered through the engine's seed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RuleTests
{
	/// <summary>A hero in stage 5 and a still enemy 3 ahead, both with no evasion or armour yet.</summary>
	static (CharacterStats hero, CharacterStats enemy) Duel()
	{
		Enter(5);
		var e = Stats(Enemy(new Vector3(0, 0, 3)));
		e.Evasion = e.Defence = e.TotalArmorDefence = 0;
		return (Stats(Hero), e);
	}

	// Damage 20 against defence 10 and armour 6 loses 8; a crit adds CryticalHitDMG percent first, and a crit that adds
	// nothing still deals one more than a normal hit; whatever gets through is at least 1.
	[Theory]
	[InlineData(20, 10, 6, false, 0, 12, "12")]
	[InlineData(20, 10, 6, true, 50, 22, "22!")]
	[InlineData(20, 10, 6, true, 0, 13, "13!")]
	[InlineData(3, 20, 0, false, 0, 1, "1")]
	public void Hit_DefenceCritAndOneDamageFloor(int damage, int defence, int armour, bool crit, int critDmg, int dealt, string shown)
	{
		var (a, t) = Duel();
		t.Defence = defence;
		t.TotalArmorDefence = armour;
		a.CryticalHitChance = crit ? 101 : 0;
		a.CryticalHitDMG = critDmg;
		int hp = t.GetHP();
		Assert.Equal(dealt, t.GetComponent<CharacterStatus>().ApplayDamage(damage, a.gameObject));
		Assert.Equal(hp - dealt, t.GetHP());
		Assert.True(Shows(shown));
		Clean();
	}

	// A miss when the 0..99 roll plus the attacker's accuracy is below the target's evasion.
	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void Hit_MissesWhenRollPlusAccuracyIsBelowEvasion(int evasionOverRoll, bool miss)
	{
		var (a, t) = Duel();
		a.Accuracy = 10;
		a.CryticalHitChance = 0;
		int roll = 0;
		Seed(() => { roll = Random.Range(0, 100); return true; });
		t.Evasion = roll + 10 + evasionOverRoll;
		int hp = t.GetHP();
		Assert.Equal(miss ? 0 : 5, t.GetComponent<CharacterStatus>().ApplayDamage(5, a.gameObject));
		Assert.Equal(miss, Shows("Miss"));
		Assert.Equal(miss ? hp : hp - 5, t.GetHP());
		Clean();
	}

	[Fact]
	public void Hit_RaisedDefenceBuffAbsorbsWhatDefenceStops()
	{
		var (a, t) = Duel();
		a.CryticalHitChance = 0;
		a.Accuracy = 1000;
		t.BUFF_StatChange(7, 4);
		Assert.True(t.Defence >= 6);
		int hp = t.GetHP();
		Assert.Equal(0, t.GetComponent<CharacterStatus>().ApplayDamage(3, a.gameObject));
		Assert.Equal(hp, t.GetHP());
		Assert.True(Shows("0"));
		Clean();
	}

	[Fact]
	public void Exp_SurplusCarriesOverThroughSeveralLevelsAndIsSaved()
	{
		Enter(2);
		var s = Stats(Hero);
		Assert.Equal(1, s.Level);
		Assert.Equal(25, s.MaxEXP);
		Hero.GetComponent<CharacterStatus>().ApplayEXP(130);
		// 130 - 25 = 105 at level 2 (cap 100), 5 at level 3 (cap 225).
		Assert.Equal(3, s.Level);
		Assert.Equal(5, s.EXP);
		Assert.Equal(225, s.MaxEXP);
		Assert.Equal(6, s.StatusPoints);
		Assert.Equal(1, s.SkillPoints);
		foreach (var (key, value) in new[] { ("_Level", 3), ("_CurrentEXP", 5), ("_StatusPoints", 6), ("_SkillPoints", 1) })
		{
			Assert.Equal(value, PlayerPrefs.GetInt("CHARACTER3" + key));
			Assert.True(PlayerPrefsElite.VerifyInt("CHARACTER3" + key));
		}
		Assert.Equal("3", CharacterHUD.instance.LevelText.text);
		Assert.Equal("5/225", CharacterHUD.instance.EXPText.text);
		Assert.True(Shows("Level Up!"));
		Assert.Equal(s.MaxHP, s.GetHP());
		Clean();
	}

	// Three status points a level; a skill point on even levels and on every level above 40.
	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 0)]
	[InlineData(38, 0)]
	[InlineData(40, 1)]
	public void LevelUp_GivesStatusPointsAndSkillPointsByLevel(int from, int skillPoints)
	{
		Enter(2);
		var s = Stats(Hero);
		s.Level = from;
		s.EXP = s.MaxEXP = 0;
		Hero.GetComponent<CharacterStatus>().LevelUp();
		Assert.Equal(from + 1, s.Level);
		Assert.Equal(3, s.StatusPoints);
		Assert.Equal(skillPoints, s.SkillPoints);
		Assert.Equal((int)((from + 1) * (from + 1) / 0.04f), s.MaxEXP);
		Clean();
	}

	[Fact]
	public void Exp_IsIgnoredFromLevel50()
	{
		Enter(2);
		var s = Stats(Hero);
		s.Level = 50;
		Hero.GetComponent<CharacterStatus>().ApplayEXP(1000);
		Assert.Equal(0, s.EXP);
		Assert.Equal(50, s.Level);
	}

	// Kills out of the stage total give the rank; its number is saved under slot, stage - 3 and difficulty + 1.
	[Theory]
	[InlineData(3, 10, "F", 0)]
	[InlineData(4, 10, "E", 1)]
	[InlineData(5, 10, "D", 2)]
	[InlineData(6, 10, "C", 3)]
	[InlineData(7, 10, "B", 4)]
	[InlineData(8, 10, "A", 5)]
	[InlineData(9, 10, "A", 5)]
	[InlineData(10, 10, "S", 6)]
	[InlineData(0, 0, "F", 0)]
	public void Win_RankBandIsShownAndSavedForStageAndDifficulty(int killed, int total, string rank, int saved)
	{
		Enter(6, 1, 1);
		var c = EnemyCounter._instance;
		c.AddToTotalEnemies(total - c.GetTotalEnemiesInLevel());
		for (int i = c.GetTotalEnemiesKilled(); i < killed; i++) c.AddEnemyKilled();
		// An S rank still plays the whole win screen when there is no achievement system.
		if (rank == "S") Object.Destroy(Find<AchivementSystem>().gameObject);
		EngineHost.Step();
		EndOfLevelUI._EndOfLevel.WonTheLevel();
		Run(4.5f);
		Assert.Equal(1, EndOfLevelUI._EndOfLevel.WinScreen.localScale.x, 2);
		Assert.Equal(rank, EndOfLevelUI._EndOfLevel.rankTXT.text);
		Assert.Equal(killed + "/" + total, EndOfLevelUI._EndOfLevel.statNumbers[2].text);
		Assert.Equal(saved, PlayerPrefs.GetInt("STAGE_Slot3_RankLevel3_2"));
		Assert.True(PlayerPrefsElite.VerifyInt("STAGE_Slot3_RankLevel3_2"));
		Clean();
	}

	[Fact]
	public void Win_LastStageUnlocksTheNextDifficultyOnlyFromTheHighestUnlocked()
	{
		Enter(18, 1, 0);
		EndOfLevelUI._EndOfLevel.WonTheLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER3_DifficultyUnlocked"));
		Assert.Equal(1, GameSettings._CurrentDifficultyUnlocked);
		Assert.False(EndOfLevelUI._EndOfLevel.NextLevelBTN.interactable);
		Assert.Equal("New Difficulty Unlocked! New Items in Shops Unlocked!", Msg);
		Assert.Equal(15, PlayerPrefs.GetInt("StagesUnlocked_Slot3"));
		// Clearing Normal again once Hard is open changes nothing.
		Application.LoadLevel(18);
		EngineHost.Step(5);
		Assert.Equal(1, GameSettings._CurrentDifficultyUnlocked);
		EndOfLevelUI._EndOfLevel.WonTheLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("CHARACTER3_DifficultyUnlocked"));
		Clean();
	}

	// One drop; a 1..100 roll at or under NothingDropChance drops nothing; then bands [50, 30] give 1-49, 50-79, and
	// the last item takes the rest.
	[Theory]
	[InlineData(30, 10, null)]
	[InlineData(31, 49, "HealthOrb")]
	[InlineData(31, 50, "ManaOrb")]
	[InlineData(100, 79, "ManaOrb")]
	[InlineData(31, 80, "GoldOrb")]
	[InlineData(31, 100, "GoldOrb")]
	public void Loot_NothingDropChanceThenPercentBands(int dropRoll, int bandRoll, string dropped)
	{
		Enter(5);
		var chest = new GameObject("Chest");
		chest.transform.position = new Vector3(30, 0, -30);
		var l = chest.AddComponent<LootDropSystem>();
		l.PossibleItemDrops1.AddRange(new[] { ExampleGame.HealthOrb, ExampleGame.ManaOrb, ExampleGame.GoldOrb });
		l.PercentageOfPossibleDrop1.AddRange(new[] { 50, 30 });
		l.NumberOfPossibleDrops.Add(new Vector2(1, 1));
		l.NothingDropChance.Add(30);
		EngineHost.Step();
		var before = EngineHost.SceneObjects().ToList();
		Seed(() => Random.Range(1, 2) == 1 && Random.Range(1, 101) == dropRoll && Random.Range(1, 101) == bandRoll);
		l.RandomDropNow();
		var made = EngineHost.SceneObjects().Except(before).Where(g => g.transform.parent == null).Select(g => g.name).ToList();
		Assert.Equal(dropped == null ? new string[0] : new[] { dropped + "(Clone)" }, made);
		Clean();
	}

	// The stat roll 0..99 walks the wedges STR 40, VIT 30, DEX 15, INT 5, WIS 10 of a strength build.
	[Theory]
	[InlineData(0, "STR")]
	[InlineData(39, "STR")]
	[InlineData(40, "VIT")]
	[InlineData(69, "VIT")]
	[InlineData(70, "DEX")]
	[InlineData(85, "INT")]
	[InlineData(89, "INT")]
	[InlineData(90, "WIS")]
	[InlineData(99, "WIS")]
	public void EnemyStatWeighting_RollLandsInItsWedge(int roll, string stat)
	{
		Fresh();
		var weights = new List<EnemyStatWeight> { new EnemyStatWeight("STR", 40), new EnemyStatWeight("VIT", 30), new EnemyStatWeight("DEX", 15), new EnemyStatWeight("INT", 5), new EnemyStatWeight("WIS", 10) };
		Seed(() => Random.Range(0, 100) == roll);
		Assert.Equal(stat, CharacterStats.getEnemyStatWeighting(weights, 100).statName);
	}

	// An enemy's level follows the difficulty, and it gains three attribute points per level above 1.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(3)]
	public void EnemyStats_LevelByDifficultyAndThreePointsPerLevel(int difficulty)
	{
		Enter(5, 1, difficulty);
		var p = Stats(ExampleGame.Enemy);
		int level = new[] { p.LevelNormal, p.LevelHard, p.LevelVeryHard, p.LevelUltimate }[difficulty];
		var s = Stats(Enemy(new Vector3(0, 0, 3)));
		Assert.Equal(level, s.Level);
		Assert.Equal(p.STR + p.DEX + p.INT + p.VIT + p.WIS + (level - 1) * 3, s.STR + s.DEX + s.INT + s.VIT + s.WIS);
		Clean();
	}

	static List<GameObject> LiveEnemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Where(g => !g.GetComponent<CharacterSystem>().IsDead).ToList();
	}

	// Two normal places (a prefix enemy takes one); each kill respawns one while respawns last; all are counted up front.
	[Fact]
	public void Spawner_CapsLiveEnemiesAndRespawnsOnlyItsCount()
	{
		Enter(5);
		var sp = Find<EnemySpawnerManager>();
		sp.ChanceOfSpawnPrefix[0] = 100;
		sp.ChanceOfSpawnUnique[0] = 0;
		int total = sp.NormalEnemy.Count + sp.AmountOfRespawns[0];
		Assert.Equal(2, sp.NormalEnemy.Count);
		Assert.Equal(total, EnemyCounter._instance.GetTotalEnemiesInLevel());
		Assert.Empty(LiveEnemies());
		Hero.transform.position = new Vector3(0, 0, 12);
		EngineHost.Step(2);
		var live = LiveEnemies();
		Assert.Equal(new[] { ExampleGame.Enemy.name + "(Clone)", ExampleGame.PrefixEnemy.name + "(Clone)" }.OrderBy(n => n), live.Select(g => g.name).OrderBy(n => n));
		// The prefix enemy starts full at its raised maximum, and leaves with the others, freeing its place.
		var prefix = Stats(live.Single(g => g.name == ExampleGame.PrefixEnemy.name + "(Clone)"));
		Assert.Equal(prefix.MaxHP, prefix.GetHP());
		Assert.Equal(prefix.MaxMP, prefix.GetMP());
		Hero.transform.position = new Vector3(0, 0, -30);
		EngineHost.Step(2);
		Assert.Empty(LiveEnemies());
		Hero.transform.position = new Vector3(0, 0, 12);
		EngineHost.Step(2);
		Assert.Equal(2, LiveEnemies().Count(g => g.name == ExampleGame.Enemy.name + "(Clone)"));
		int respawns = sp.AmountOfRespawns[0];
		for (int kill = 1; kill <= respawns + 1; kill++)
		{
			Kill(LiveEnemies()[0]);
			EngineHost.Step();
			Assert.Equal(kill <= respawns ? 2 : 1, LiveEnemies().Count);
			Assert.Equal(kill, EnemyCounter._instance.GetTotalEnemiesKilled());
		}
		Assert.Equal(0, sp.AmountOfRespawns[0]);
		Assert.Equal(total, EnemyCounter._instance.GetTotalEnemiesInLevel());
		// In a new scene a spawner whose Start runs before the counter's is still counted.
		EnemyCounter._instance = null;
		Object.Instantiate(sp.transform.parent.gameObject);
		var counter = new GameObject("Counter").AddComponent<EnemyCounter>();
		EngineHost.Step();
		Assert.Equal(sp.NormalEnemy.Count + sp.AmountOfRespawns[0], counter.GetTotalEnemiesInLevel());
		Clean();
	}

	[Fact]
	public void Buff_RaisesAStatForItsTimeThenRestoresIt_EnemyDebuffScalesWithDifficulty()
	{
		Enter(5, 1, 2);
		var h = Stats(Hero);
		int melee = h.MeleeDMG;
		Hero.GetComponent<BuffManager>().AddBuffEffect(BuffManager.WhatIsBuffedEnum.StatsPoints, 2, 5, 2f, null, BuffManager.BuffPosition.Center, ExampleGame.Icon);
		Assert.Equal(melee + 5, h.MeleeDMG);
		// A VIT buff (attribute 3) raises MaxHP and a WIS buff (attribute 4) MaxMP, ten a point.
		int maxHp = h.MaxHP, maxMp = h.MaxMP;
		Hero.GetComponent<BuffManager>().AddBuffEffect(BuffManager.WhatIsBuffedEnum.AttributePoints, 3, 1, 2f, null, BuffManager.BuffPosition.Center, ExampleGame.Icon);
		Hero.GetComponent<BuffManager>().AddBuffEffect(BuffManager.WhatIsBuffedEnum.AttributePoints, 4, 1, 2f, null, BuffManager.BuffPosition.Center, ExampleGame.Icon);
		Assert.Equal(maxHp + 10, h.MaxHP);
		Assert.Equal(maxMp + 10, h.MaxMP);
		var e = Stats(Enemy(new Vector3(0, 0, 3)));
		int enemyMelee = e.MeleeDMG;
		e.GetComponent<BuffManager>().AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.StatPoints, 2, 2, 1f, 1f, null, 10, Hero, BuffManager.BuffPosition.Center);
		Assert.Equal(enemyMelee - 6, e.MeleeDMG);
		Run(1.5f);
		Assert.Equal(enemyMelee, e.MeleeDMG);
		Assert.Equal(melee + 5, h.MeleeDMG);
		Run(0.6f);
		Assert.Equal(melee, h.MeleeDMG);
		Assert.Equal(maxHp, h.MaxHP);
		Clean();
	}

	[Fact]
	public void Stun_NeedsDamageAndTwoOverlappingStunsEndWithTheSecond()
	{
		Enter(5);
		var e = Enemy(new Vector3(0, 0, 3));
		var b = e.GetComponent<BuffManager>();
		var c = e.GetComponent<CharacterSystem>();
		b.AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Stun, 0, 0, 1f, 1f, null, 0, Hero, BuffManager.BuffPosition.Center);
		Assert.False(c.Stunned);
		b.AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Stun, 0, 0, 1f, 1f, null, 5, Hero, BuffManager.BuffPosition.Center);
		Assert.True(c.Stunned);
		Run(0.5f);
		b.AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Stun, 0, 0, 1f, 1f, null, 5, Hero, BuffManager.BuffPosition.Center);
		Run(0.6f);
		Assert.True(c.Stunned);
		Run(0.5f);
		Assert.False(c.Stunned);
		Clean();
	}

	// Bleed: HowMuch ticks, HowLong apart, each the damage dealt / 2.5; cold adds a stun for half of each interval.
	[Fact]
	public void Debuff_BleedAndColdTickForTheirCountThenStop()
	{
		var (a, t) = Duel();
		a.CryticalHitChance = 0;
		a.Accuracy = 1000;
		var b = t.GetComponent<BuffManager>();
		int hp = t.GetHP();
		b.AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Bleed, 0, 2, 1f, 2f, null, 10, a.gameObject, BuffManager.BuffPosition.Center);
		Run(1.05f);
		Assert.Equal(hp - 4, t.GetHP());
		Run(3);
		Assert.Equal(hp - 8, t.GetHP());
		b.AddDebuffEffect(BuffManager.WhatIsDebuffedEnum.Cold, 0, 1, 1f, 1f, null, 10, a.gameObject, BuffManager.BuffPosition.Center);
		Run(1.05f);
		Assert.Equal(hp - 12, t.GetHP());
		Assert.True(t.GetComponent<CharacterSystem>().Stunned);
		Run(0.6f);
		Assert.False(t.GetComponent<CharacterSystem>().Stunned);
		Run(2);
		Assert.Equal(hp - 12, t.GetHP());
		Clean();
	}

	// Ten places a bag: a full bag leaves the item on the ground; a new bag makes room.
	[Fact]
	public void Inventory_FullBagLeavesTheLootUntilANewBag()
	{
		Enter(5, 1, 0, () => PlayerPrefsElite.SetInt("CHARACTER3_TotalGold", 5000));
		for (int i = 0; i < 20; i++) Bag.AddItemToInventorySave(ExampleGame.Weapon);
		Assert.True(Bag.isInventoryFull());
		var loot = Obj("ItemLoot");
		Hero.transform.position = loot.transform.position;
		EngineHost.Step();
		Assert.True(Shows("Inventory Full"));
		Assert.True(loot);
		Assert.Equal(20, Bag.GetInventoryList().Count);
		Hero.transform.position = new Vector3(0, 0, -30);
		EngineHost.Step();
		CharacterUI._instance.UnlockABag();
		Assert.False(Bag.isInventoryFull());
		Hero.transform.position = loot.transform.position;
		EngineHost.Step(2);
		Assert.False(loot);
		Assert.Equal(21, Bag.GetInventoryList().Count);
		Assert.Equal(21, PlayerPrefsElite.GetStringArray("InventoryItemList_Slot3").Length);
		Clean();
	}

	[Fact]
	public void Inventory_FullBagMakesTheShopSayInventoryFull()
	{
		Enter(2, 1, 0, () => PlayerPrefsElite.SetInt("CHARACTER3_TotalGold", 5000));
		for (int i = 0; i < 20; i++) Bag.AddItemToInventorySave(ExampleGame.Weapon);
		var t = TownUI._instance;
		t.OpenCloseShop(true);
		t.BuyConfirmShow(0);
		t.BuyItem();
		Assert.Equal("Inventory Full", Msg);
		Assert.Equal(5000, Bag.GetGold());
		Assert.Equal(20, Bag.GetInventoryList().Count);
		Clean();
	}

	// 0 is on: both options screens write 1 for off and 0 for on, and the game reads them back that way.
	[Theory]
	[InlineData(0, "CHARACTER_Options_DamageNumbers")]
	[InlineData(1, "CHARACTER_Options_EnemyHealthBars")]
	[InlineData(2, "CHARACTER_Options_Music")]
	[InlineData(3, "CHARACTER_Options_SFX")]
	public void Options_StoredInvertedZeroIsOn(int i, string key)
	{
		var flags = new System.Func<bool>[] { () => GameSettings._Options_DamageNumbersEnabled, () => GameSettings._Options_EnemyHPBarsEnabled, () => GameSettings._Options_MusicEnabled, () => GameSettings._Options_SFXEnabled };
		Enter(2);
		var p = Find<PauseUI>();
		Assert.True(p.GamePlayToggles[i].isOn);
		p.GamePlayToggles[i].isOn = false;
		p.SettingsButtonFunction(i);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal("no", p.GamePlayToggles[i].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
		Assert.False(flags[i]());
		Application.LoadLevel(2);
		EngineHost.Step(3);
		Assert.False(flags[i]());
		Assert.False(Find<PauseUI>().GamePlayToggles[i].isOn);
		p = Find<PauseUI>();
		p.GamePlayToggles[i].isOn = true;
		p.SettingsButtonFunction(i);
		Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.True(flags[i]());
		// The main menu's options screen shares the keys.
		Application.LoadLevel(1);
		EngineHost.Step(3);
		var o = Find<OptionsUI>();
		var toggle = i < 2 ? o.GamePlayToggles[i] : o.ControlToggles[i - 2];
		Assert.True(toggle.isOn);
		toggle.isOn = false;
		if (i < 2) o.GamePlayButtonFunction(i); else o.ControlButtonFunction(i - 2);
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Clean();
	}

	// A value changed by hand fails its signature: the slot is reset and the game goes back through the loader.
	[Theory]
	[InlineData("CHARACTER3_TotalGold")]
	[InlineData("CHARACTER3_TotalGems")]
	[InlineData("CHARACTER3_StatsAddedSTR")]
	[InlineData("CHARACTER3_Class")]
	public void EditedSave_FailsItsCheckAndReturnsToTheLoader(string key)
	{
		Menu(1);
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1000);
		PlayerPrefsElite.SetInt("STAGE_CurrentLevel", 2);
		Application.LoadLevel(2);
		EngineHost.Step(2);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("CHARACTER3_SLOT"));
		Assert.Equal(1, PlayerPrefs.GetInt("STAGE_CurrentLevel"));
		Run(2);
		Assert.Equal(1, Application.loadedLevel);
	}

	// Both saves edited by hand: starting either character must reset that character's slot.
	[Fact]
	public void EditedSave_ResetsTheSlotOfTheCharacterBeingLoaded()
	{
		Menu(1);
		Find<MainMenu>().InitialSetUp(1);
		PlayerPrefsElite.SetInt("CHARACTER1_Class", 2);
		PlayerPrefs.SetInt("CHARACTER3_TotalGold", 99999);
		PlayerPrefs.SetInt("CHARACTER1_TotalGold", 99999);
		foreach (int slot in new[] { 3, 1 })
		{
			Application.LoadLevel(1);
			EngineHost.Step(2);
			Find<MainMenu>().InitialSetUp(slot);
			RunUntil(() => Application.loadedLevel == 1, 6);
			Assert.Equal(0, PlayerPrefs.GetInt("CHARACTER" + slot + "_SLOT"));
		}
	}
}
