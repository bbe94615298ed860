// Shared steps for the tests: a fresh engine with the example's prefabs and scenes, a saved character, a scene entered,
// and what a player would read on screen. The engine stand-in is one static world, so the tests run one at a time.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>The menu's slot 0 is saved under key 3.</summary>
	public const int Slot = 3;

	/// <summary>A reset engine with the example installed and the game's statics as a fresh launch leaves them.</summary>
	public static void Fresh()
	{
		ExampleGame.Install();
		EngineHost.EchoToConsole = false;
		DG.Tweening.DOTween.defaultTimeScaleIndependent = false;
		GameSettings._Difficulty = 0;
		GameSettings._CurrentLevel = 0;
		GameSettings._CurrentCharacterSlot = 1;
		GameSettings._GameOver = false;
		GameSettings._DisableJoystick = false;
		GameSettings._BonusEXP = 1f;
		GameSettings._LevelCap = 50;
		GameSettings._BagsOwned = 2;
		GameSettings._CurrentDifficultyUnlocked = 0;
		GameSettings._Options_MusicEnabled = GameSettings._Options_SFXEnabled = true;
		GameSettings._Options_DamageNumbersEnabled = GameSettings._Options_EnemyHPBarsEnabled = true;
		Random.InitState(7);
	}

	/// <summary>Launch (the loader, then the main menu); with cls 1..3 a character of that class is saved in slot 0 first,
	/// as MainMenu.InitialSetUp and choseClass write it (1 Warrior, 2 Archer, 3 Mage).</summary>
	public static MainMenuTalvorix Menu(int cls = 0, Action edit = null)
	{
		Fresh();
		if (cls > 0)
		{
			new GameObject("Save").AddComponent<MainMenu>().InitialSetUp(Slot);
			PlayerPrefsElite.SetInt("CHARACTER" + Slot + "_Class", cls);
		}
		if (edit != null) edit();
		Application.LoadLevel(0);
		EngineHost.RunSeconds(3);
		Assert.Equal(1, Application.loadedLevel);
		return Find<MainMenuTalvorix>();
	}

	/// <summary>The saved character of class cls in scene n (2 town, 3 house, 4..18 stages) at the difficulty; edit changes the save first.</summary>
	public static GameObject Enter(int scene, int cls = 1, int difficulty = 0, Action edit = null)
	{
		Menu(cls);
		PlayerPrefsElite.SetInt("STAGE_CurrentLevel", scene);
		PlayerPrefsElite.SetInt("STAGE_Difficulty", difficulty);
		if (edit != null) edit();
		Application.LoadLevel(scene);
		EngineHost.Step(5);
		Assert.Equal(scene, Application.loadedLevel);
		return Hero;
	}

	public static GameObject Hero { get { return PlayerManager._Player; } }
	public static CharacterStats Stats(GameObject g) { return g.GetComponent<CharacterStats>(); }
	public static InventorySystem Bag { get { return Hero.GetComponent<InventorySystem>(); } }
	public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	public static void Run(float seconds) { EngineHost.RunSeconds(seconds); }

	/// <summary>Steps frames until done holds (at most the seconds given).</summary>
	public static void RunUntil(Func<bool> done, float seconds = 10)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) EngineHost.Step();
		Assert.True(done());
	}

	/// <summary>The pointer goes down at one x and up at the other on the next frame; then two seconds run.</summary>
	public static void Swipe(float from, float to)
	{
		EngineHost.SetMousePosition(new Vector3(from, 300, 0));
		EngineHost.PressMouseButton(0);
		EngineHost.Step();
		EngineHost.SetMousePosition(new Vector3(to, 300, 0));
		EngineHost.Step();
		Run(2);
	}

	public static void Walk(float h, float v, float seconds)
	{
		EngineHost.SetAxis("Horizontal", h);
		EngineHost.SetAxis("Vertical", v);
		Run(seconds);
		EngineHost.SetAxis("Horizontal", 0);
		EngineHost.SetAxis("Vertical", 0);
	}

	public static GameObject Obj(string name)
	{
		return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name || g.name == name + "(Clone)");
	}

	/// <summary>Some live text on screen reads exactly this.</summary>
	public static bool Shows(string text)
	{
		return EngineHost.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<Text>() != null && g.GetComponent<Text>().text == text);
	}

	public static string Msg { get { return MSGSystem._instance.MSGText.text; } }

	public static bool Logged(string part) { return EngineHost.Output.Any(l => l.Contains(part)); }

	/// <summary>No game message threw.</summary>
	public static void Clean()
	{
		Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Exceptions.Select(e => e.ToString())));
	}

	/// <summary>An enemy of the prefab at pos, its brain off so it stands still, after its Start.</summary>
	public static GameObject Enemy(Vector3 pos, GameObject prefab = null)
	{
		var e = (GameObject)Object.Instantiate(prefab ?? ExampleGame.Enemy, pos, Quaternion.identity);
		e.GetComponent<AICharacterController>().enabled = false;
		EngineHost.Step();
		return e;
	}

	/// <summary>The hero lands a blow that kills the enemy (no miss), as a hit of the game would.</summary>
	public static void Kill(GameObject enemy)
	{
		Stats(Hero).Accuracy = 1000;
		Hero.GetComponent<CharacterAttack>().DoDamageNormal(enemy, 100000);
	}

	/// <summary>Seeds the engine's random numbers so that the next draws satisfy rolls (which makes the same draws).</summary>
	public static void Seed(Func<bool> rolls)
	{
		for (int s = 0; s < 1000000; s++)
		{
			Random.InitState(s);
			if (rolls()) { Random.InitState(s); return; }
		}
		throw new Exception("no seed");
	}
}
