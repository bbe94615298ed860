// The example's scenes by build index, as the scripts number them: 0 loader, 1 main menu, 2 town, 3 house interior,
// 4-18 stages. Install resets the engine stand-in, builds the prefabs and registers the scenes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class ExampleGame
{
	public static void Install()
	{
		EngineHost.Reset();
		Commands.Reset();
		// Prefabs are built before any scene is registered, because the scene methods read prefab
		// references such as Heroes, Enemy and the orbs.
		BuildPrefabs();
		EngineHost.RegisterScene(0, Loader);
		EngineHost.RegisterScene(1, MainMenuScene);
		EngineHost.RegisterScene(2, Town);
		EngineHost.RegisterScene(3, House);
		// All fifteen stage indices, 4 through 18, share one builder, so the stages differ only in
		// their build index.
		for (int i = 4; i <= 18; i++) EngineHost.RegisterScene(i, Stage);
	}

	static RectTransform Canvas()
	{
		var c = Fill.Rect("Canvas", null);
		// 1920 x 1080 is the layout size that OptionsUI, HelpUI and TownUI copy onto their own
		// rects.
		c.sizeDelta = new Vector2(1920, 1080);
		return c;
	}

	static void Loader()
	{
		Fill.Obj("AdsListener").AddComponent<Prime31.ChartboostEventListener_HC>();
		var c = Canvas();
		// Loader is the only scene that adds the ads listener.
		Fill.Refs(Fill.Obj("Loader", c).AddComponent<LoadingLevel>());
		Fill.Add<Text>("LoadingText", c).text = "Loading...";
	}

	static void Common(Transform canvas)
	{
		var music = Fill.Obj("MusicPlayer");
		music.AddComponent<AudioSource>().clip = Fill.Asset<AudioClip>("Theme");
		music.AddComponent<MusicManager>();
		// Town, house, stage and main menu all pass through here, so each gets music, a screen
		// transition and the billing listener. Commands refuses every member of
		// PlayServicesBillingEventListener_HC, so a call or event aimed at BillingListener returns
		// the refusal.
		Fill.Group("ScreenTransition", canvas, 1).gameObject.AddComponent<ScreenTransition>();
		Fill.Obj("BillingListener").AddComponent<PlayServicesBillingEventListener_HC>();
	}

	static BUTTON_SFX Click(Transform parent) { return Fill.Obj("ButtonSound", parent).AddComponent<BUTTON_SFX>(); }

	/// <summary>Tab buttons (a Text child that pulses) and their windows.</summary>
	static void Tabs(Transform[] buttons, CanvasGroup[] windows, string[] names)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			// Buttons and windows share one name list. Options passes four buttons but three
			// windows, so "Extra" names only its tab (ExtraTab) and has no window.
			buttons[i].name = names[i] + "Tab";
			Fill.Pulse(Fill.Label(buttons[i], names[i]));
		}
		for (int i = 0; i < windows.Length; i++) windows[i].name = names[i];
	}

	// ---- 1: main menu ----
	static void MainMenuScene()
	{
		var c = Canvas();
		var menu = Fill.Obj("MainMenu", c);
		menu.AddComponent<MainMenu>();
		// Commands reads this component's PurchaseSlots to refuse CharacterSelected,
		// RenameButtonPress and CharacterDelete on slot n (1 or 2) while PurchaseSlots[n-1] is
		// active.
		var m = menu.AddComponent<MainMenuTalvorix>();
		m.MainCanvas = Fill.Group("MainPanel", menu.transform, 1);
		m.CharSelectCanvas = Fill.Group("CharSelect", menu.transform, 0);
		m.ClassSelectCanvas = Fill.Group("ClassSelect", menu.transform, 0);
		m.MainMenu = (RectTransform)m.MainCanvas.transform;
		m.CharSelect = (RectTransform)m.CharSelectCanvas.transform;
		m.ClassSelect = (RectTransform)m.ClassSelectCanvas.transform;
		var slotFields = new[] { "rockPillars", "characterStats", "glowHolder", "innerGlow", "outerGlow", "CharacterModels", "PurchaseSlots", "CharactersSlot1", "CharactersSlot2", "CharactersSlot3", "PlayButton", "ClassBanners", "nameField", "LevelTexts" };
		var classFields = new[] { "classBackGlow", "classes", "ClassText", "classGlow" };
		// Each "field:count" entry sizes an array, and the counts match the loops below: three
		// classes, two purchase covers. The callback picks each field's parent by name: slot
		// fields go under CharSelect, class fields under ClassSelect, and all others, such as
		// socialButtons, under the main panel.
		Fill.Refs(m, "socialButtons:3 classes:3 rockPillars:3 characterStats:3 CharacterModels:3 PurchaseSlots:2 CharactersSlot1:3 CharactersSlot2:3 CharactersSlot3:3 ClassBanners:3 nameField:3 LevelTexts:3",
			f => slotFields.Contains(f) ? m.CharSelect : classFields.Contains(f) ? m.ClassSelect : m.MainMenu);
		string[] classNames = { "Mage", "Warrior", "Archer" };
		for (int i = 0; i < 3; i++)
		{
			m.classes[i].name = classNames[i];
			// Every class gets a Pick toggle that starts on.
			Fill.Add<Toggle>("Pick", m.classes[i]).isOn = true;
			m.CharacterModels[i].color = Color.black;
			// These names count slots from 0 (Slot0Name, Slot1Name, Slot2Name), while the slot
			// argument Commands checks counts from 1.
			m.nameField[i].name = "Slot" + i + "Name";
			m.LevelTexts[i].name = "Slot" + i + "Level";
			m.ClassBanners[i].name = classNames[i] + "Banner";
		}
		m.glowHolder.gameObject.AddComponent<CanvasGroup>();
		m.PlayButton.AddComponent<Button>();
		foreach (string b in new[] { "Play", "Options", "Help", "Rate" }) Fill.Add<Text>("Menu" + b, m.MainMenu).text = b;
		// The Play button is labelled "Start", apart from the "MenuPlay" text above it.
		Fill.Label(m.PlayButton.GetComponent<Button>(), "Start");
		Fill.Obj("Achievements").AddComponent<AchivementSystem>();
		Common(c);
		var sounds = Fill.Obj("SoundEffects");
		sounds.AddComponent<AudioSource>();
		sounds.AddComponent<SoundEffectManager>();
		Options(c);
		Help(c);
		YesNo(Fill.Obj("YesNoPopUp", c));
		MsgUi(Fill.Obj("MSGUI", c));
	}

	static void Options(Transform canvas)
	{
		var o = Fill.Obj("OptionsUI", canvas).AddComponent<OptionsUI>();
		((RectTransform)o.transform).sizeDelta = new Vector2(1920, 1080);
		o.OptionFade = Fill.Group("OptionFade", o.transform, 0);
		o.optionsMenu = Fill.Rect("OptionsMenu", o.transform);
		var menu = o.optionsMenu;
		o.CategoryWindows = new[] { Fill.Group("w0", menu, 0), Fill.Group("w1", menu, 0), Fill.Group("w2", menu, 0) };
		o.button_sfx = Click(o.transform);
		// The callback places the toggle arrays in the first two category windows and the
		// achievement buttons in the third. CategoryButtons go under the options menu itself.
		Fill.Refs(o, "CategoryButtons:4 GamePlayToggles:2 ControlToggles:2 _Achiv_Lead_Buttons:3",
			f => f == "GamePlayToggles" ? o.CategoryWindows[0].transform : f == "ControlToggles" ? o.CategoryWindows[1].transform : f == "_Achiv_Lead_Buttons" ? o.CategoryWindows[2].transform : menu);
		Tabs(o.CategoryButtons, o.CategoryWindows, new[] { "Gameplay", "Controls", "Social", "Extra" });
		string[] toggles = { "DamageNumbers", "EnemyHPBars", "MusicOn", "SFXOn" };
		for (int i = 0; i < 4; i++)
		{
			// The first two names go to the gameplay toggles and the last two to the control
			// toggles. For example, i = 3 gives ControlToggles[1], named SFXOn.
			Toggle t = i < 2 ? o.GamePlayToggles[i] : o.ControlToggles[i - 2];
			t.name = toggles[i];
			Fill.Label(t);
		}
		// The SettingUI sits inside the Controls window. Both sliders start at 1.
		var s = Fill.Obj("Settings", o.CategoryWindows[1].transform).AddComponent<SettingUI>();
		var panel = Fill.Obj("SliderPanel", s.transform);
		Fill.Add<Slider>("Music", panel.transform).value = 1;
		Fill.Add<Slider>("SFX", panel.transform).value = 1;
	}

	static void Help(Transform canvas)
	{
		var h = Fill.Obj("HelpUI", canvas).AddComponent<HelpUI>();
		((RectTransform)h.transform).sizeDelta = new Vector2(1920, 1080);
		h.OptionFade = Fill.Group("HelpFade", h.transform, 0);
		h.optionsMenu = Fill.Rect("HelpMenu", h.transform);
		Fill.Refs(h, "CategoryButtons:3 CategoryWindows:3", f => h.optionsMenu);
		string[] pages = { "Controls", "Combat", "Town" };
		Tabs(h.CategoryButtons, h.CategoryWindows, pages);
		string[] text = { "Move with the stick, attack and cast with the buttons.", "Skills cost mana; buffs last a while; enemies charge their areas.", "Buy and sell gear and potions in town." };
		// Each help window gets one label, renamed after its page (ControlsHelp, CombatHelp,
		// TownHelp), so Commands reports it under that name.
		for (int i = 0; i < 3; i++) Fill.Label(h.CategoryWindows[i], text[i]).name = pages[i] + "Help";
		var snap = Fill.Obj("HelpPages", h.CategoryWindows[0].transform);
		snap.AddComponent<ScrollRect>();
		for (int i = 0; i < 3; i++) Fill.Obj("Page" + (i + 1), snap.transform).AddComponent<Animator>();
		// ScrollRectSnap is added only after the ScrollRect and the three animated pages exist
		// under HelpPages.
		snap.AddComponent<ScrollRectSnap>();
	}

	// ---- game scenes: what town, house and stages share ----
	static Transform GameScene()
	{
		Fill.Obj("GameSettings").AddComponent<GameSettings>();
		var si = Fill.Obj("StageInformation").AddComponent<StageInformation>();
		// Range(2, 17) yields levels 2 to 18, which are 17 names. Index 0 is "Town Square", index
		// 1 is "Home", and index 2 onward runs "Stage 4" to "Stage 18", matching the scenes
		// registered by Install.
		si.LevelNames = Enumerable.Range(2, 17).Select(l => l == 2 ? "Town Square" : l == 3 ? "Home" : "Stage " + l).ToArray();
		si.LevelDescriptions = si.LevelNames.Select(n => n + ": clear it of goblins.").ToArray();
		si.InteriorNames = new[] { "Old Cellar", "The Smithy", "Your House" };
		Fill.Obj("EnemyCounter").AddComponent<EnemyCounter>();
		var canvas = Canvas();
		Common(canvas);
		Fill.Obj("LevelChooser").AddComponent<LevelChooser>();
		var sp = Fill.Obj("CharacterSpawner").AddComponent<CharacterSpawner>();
		// The spawner gets the shared prefab and canvas references, so every game scene spawns
		// from the same set.
		sp.characterToChoose = Heroes;
		sp.SecurityKeyManager = SecurityKeyManager;
		sp.MenuCanvas = MenuCanvas;
		sp.LevelCompleteCanvas = LevelCompleteCanvas;
		sp.CharacterCanvas = CharacterCanvas;
		sp.MSGUI_Canvas = MSGUICanvas;
		sp.YesNoPopUp_Canvas = YesNoPopUpCanvas;
		sp.InAppCanvas = InAppCanvas;
		Pause(canvas);
		// The canvas is returned so each scene can hang its own UI on it. House ignores it.
		return canvas;
	}

	static void Pause(Transform canvas)
	{
		var p = Fill.Obj("PauseUI", canvas).AddComponent<PauseUI>();
		p._blackOverlay_CanvasGroup = Fill.Group("BlackOverlay", p.transform, 0);
		// The pause window is a child of BlackOverlay. Commands.Visible checks the CanvasGroup of
		// every ancestor, so the overlay's alpha decides whether any pause text is reported.
		p._pauseWindow_CanvasGroup = Fill.Group("PauseWindow", p._blackOverlay_CanvasGroup.transform, 1);
		p._pauseWindow_RectTrans = (RectTransform)p._pauseWindow_CanvasGroup.transform;
		p.MainScreen_CanvasGroup = Fill.Group("PauseMain", p._pauseWindow_RectTrans, 1);
		p.SettingsScreen_CanvasGroup = Fill.Group("PauseSettings", p._pauseWindow_RectTrans, 0);
		p.button_sfx = Click(p.transform);
		// The four toggles go into the settings screen, and the remaining references, including
		// GoToTownBTN and ReplyBTN, go into the main screen.
		Fill.Refs(p, "GamePlayToggles:4", f => f == "GamePlayToggles" ? p.SettingsScreen_CanvasGroup.transform : p.MainScreen_CanvasGroup.transform);
		p.GoToTownBTN.AddComponent<Button>();
		p.ReplyBTN.AddComponent<Button>();
		string[] names = { "DamageNumbers", "EnemyHPBars", "Music", "SFX" };
		for (int i = 0; i < 4; i++)
		{
			p.GamePlayToggles[i].name = "Pause" + names[i];
			Fill.Label(p.GamePlayToggles[i]);
		}
	}

	static GameObject Trigger(string name, float x, float z, float size, float width = 0)
	{
		var g = Fill.Obj(name, null, false, x, 0, z);
		var b = g.AddComponent<BoxCollider>();
		b.isTrigger = true;
		// A nonzero width replaces only the x size. Door("HouseDoor", 0, -8, 3, 2, 8) gives a box
		// 8 wide, 2 high and 3 deep.
		b.size = new Vector3(width > 0 ? width : size, 2, size);
		// Centring at y = 1 makes the 2-high box span from the ground to 2 above it.
		b.center = new Vector3(0, 1, 0);
		return g;
	}

	static void Door(string name, float x, float z, int level, int entrance, float width = 0)
	{
		var t = Trigger(name, x, z, 3, width).AddComponent<TeleporterHitEnter>();
		// LevelID is the target build index and EntranceID the entrance number within it. The
		// town's HouseDoor leads to scene 3, entrance 2, and the house door leads back to scene 2,
		// entrance 1.
		t.LevelID = level;
		t.EntranceID = entrance;
		t.gameObject.AddComponent<MiniMapPoint>();
	}

	/// <summary>A ground (MeshFilter, 10 x 10) at z with an enemy spawner on it.</summary>
	static void Spawner(float z, float range)
	{
		var ground = Fill.Obj("Ground", null, false, 0, 0, z);
		ground.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(10, 0, 10)) };
		var so = Fill.Obj("EnemySpawner", ground.transform);
		so.AddComponent<AudioSource>();
		var s = so.AddComponent<EnemySpawnerManager>();
		s.DistanceOfSpawn = range;
		// Each of the four normal-enemy lists gets two copies of the Enemy prefab.
		foreach (var l in new[] { s.NormalEnemy1, s.NormalEnemy2, s.NormalEnemy3, s.NormalEnemy4 }) l.AddRange(new[] { Enemy, Enemy });
		for (int d = 0; d < 4; d++)
		{
			// One entry per list per pass keeps all seven per-list settings at four entries,
			// matching the four enemy lists. Each list respawns twice, with a 25 chance of a
			// unique enemy and 50 of a prefix enemy.
			s.AmountOfRespawns.Add(2);
			s.UniqueEnemyEnabled.Add(true);
			s.PrefixEnemyEnabled.Add(true);
			s.UniqueEnemy.Add(UniqueEnemy);
			s.PrefixEnemy.Add(PrefixEnemy);
			s.ChanceOfSpawnUnique.Add(25);
			s.ChanceOfSpawnPrefix.Add(50);
		}
	}

	// ---- 2: town ----
	static void Town()
	{
		var c = GameScene();
		TownUi(c);
		Fill.Obj("GemShopButton", c).AddComponent<InAppOpener>();
		var sign = Trigger("Sign", -6, 0, 3).AddComponent<SignUI>();
		sign.singInformation = "Shop to the east, your house to the south, the stage gate to the north.";
		sign.hintObject = Fill.Obj("SignHint", c);
		sign.hintObject.AddComponent<CanvasGroup>();
		sign.hintObject.AddComponent<Animator>();
		Fill.Add<Text>("HintText", sign.hintObject.transform);
		sign.hintObject.AddComponent<alphatween>();
		var world = Trigger("ShopStand", 6, 0, 3);
		world.AddComponent<UIWolrdCanvasController>();
		foreach (string b in new[] { "ShopSign", "PotionSign" })
		{
			var btn = Fill.Obj(b, world.transform, true);
			// The shop buttons start at alpha 0 and non-interactable. Commands.Visible skips texts
			// under a CanvasGroup below 0.01, so their labels are not reported until the group
			// fades in.
			btn.AddComponent<CanvasGroup>().alpha = 0;
			btn.AddComponent<Button>().interactable = false;
			btn.AddComponent<movetween>().moveY = 10;
			Fill.Label(btn.GetComponent<Button>(), b == "ShopSign" ? "Equipment Shop" : "Potion Shop");
		}
		world.AddComponent<rotatetween>();
		Fill.Add<Image>("SignGlow", sign.hintObject.transform).gameObject.AddComponent<colorTween>().colorChangeTo = new Vector4(1, 0.85f, 0.3f, 1);
		var cam = Fill.Obj("MiniMapCamera", null, false, 0, 30, 0);
		cam.AddComponent<Camera>().orthographic = true;
		// The scaler gets the camera placed 30 above the town, looking down orthographically.
		cam.AddComponent<MiniMapScaler>().MiniMapCamera = cam.GetComponent<Camera>();
		Fill.Obj("StyleManager").AddComponent<StyleManager>().Skins = new[] { Fill.Asset<GUISkin>("MiniMapSkin") };
		Door("HouseDoor", 0, -8, 3, 2, 8);
		Door("StageGate", 0, 12, 4, 4, 8);
	}

	static void TownUi(Transform canvas)
	{
		var t = Fill.Obj("TownUI", canvas).AddComponent<TownUI>();
		((RectTransform)t.transform).sizeDelta = new Vector2(1920, 1080);
		t.bgCanvasGroup = Fill.Group("ShopBackground", t.transform, 0);
		t.shopUI = Fill.Rect("ShopUI", t.bgCanvasGroup.transform);
		t.potionShopUI = Fill.Rect("PotionShopUI", t.bgCanvasGroup.transform);
		t.Menus = new[] { Fill.Group("GoldShopPage", t.shopUI, 0).gameObject, Fill.Group("SellPage", t.shopUI, 0).gameObject, Fill.Group("GemShopPage", t.shopUI, 0).gameObject };
		Fill.Add<Text>("GoldShopTitle", t.Menus[0].transform).text = "Gold Shop";
		Fill.Add<Text>("GemShopTitle", t.Menus[2].transform).text = "Gem Shop";
		t.BuyFade = Fill.Add<Image>("BuyFade", t.transform);
		t.SellFade = Fill.Add<Image>("SellFade", t.shopUI);
		t.BuyGemFade = Fill.Add<Image>("BuyGemFade", t.shopUI);
		foreach (var f in new[] { t.BuyFade, t.SellFade, t.BuyGemFade }) f.gameObject.AddComponent<CanvasGroup>();
		t.BuyConfirmHolder = Fill.Obj("BuyConfirm", t.BuyFade.transform);
		t.BuyPotionConfirm = Fill.Obj("BuyPotionConfirm", t.BuyFade.transform);
		t.SellConfirmHolder = Fill.Obj("SellConfirm", t.SellFade.transform);
		t.BuyGemConfirmHolder = Fill.Obj("BuyGemConfirm", t.BuyGemFade.transform);
		// A zero x scale anywhere up the chain makes Commands.Visible hide a text. The four
		// confirm windows therefore stay unreported until scaled up.
		foreach (var h in new[] { t.BuyConfirmHolder, t.BuyPotionConfirm, t.SellConfirmHolder, t.BuyGemConfirmHolder }) h.transform.localScale = Vector3.zero;
		Transform sell = t.Menus[1].transform, buyC = t.BuyConfirmHolder.transform, potC = t.BuyPotionConfirm.transform, sellC = t.SellConfirmHolder.transform;
		// The callback tests names in order, and the first match wins. SellConfirmListOfStatNames
		// goes to the sell confirm, CurrentPotionPrice to the potion confirm, PotionsPricesList to
		// the potion shop, CurrentListOfStatNames to the buy confirm, bags to the sell page, and
		// EXPBOOST_BTN to TownUI. Unmatched names such as BuyCategories land in the shop.
		Fill.Refs(t, "pagebuttons:3 BuyCategories:5 BuySlots:5 PotionsPricesList:6 PotionsAmount:6 PotionList:6 ArmoryShop_IconListWhileChoosing:5 ListOfUniqueBox:5 CostOfItems:5 GlowImage:5 "
			+ "NamesEquipmentList:5 TextsLevelEquipmentList:5 ClassEquipmentList:5 CurrentListOfStatNames:5 CurrentListOfStatsValues:5 NewListOfStatNames:5 NewListOfStatsValues:5 bags:5 "
			+ "IconListSellingInventory:10 GlowingListSellingInventory:10 UniqueBoxListSellingInventory:10 PricingSellingEquipment:10 SellConfirmListOfStatNames:5 SellConfirmListOfStatValues:5 GoldGemSprite:2 GoldGemImageList:5",
			f => f.StartsWith("SellConfi") ? sellC
				: f.StartsWith("Curernt") || f == "CurrentPotionPrice" || f == "CurrentPotionAmount" || f == "CurrentPotionName" || f == "BuyPotionButton" || f == "MoneyCostPotionObj" ? potC
				: f.StartsWith("Potion") || f.EndsWith("TextPotion") ? t.potionShopUI
				: f.StartsWith("CurrentBuy") || f.StartsWith("NewBuy") || f.StartsWith("CurrentListOf") || f.StartsWith("NewListOf") || f == "GoldImageBuyWindow" ? buyC
				: f == "bagBG" || f == "bags" || f.EndsWith("SellingInventory") || f == "PricingSellingEquipment" || f == "SellTotalPrice" ? sell
				: f.StartsWith("EXPBOOST") || f.StartsWith("REMOVEADS") ? t.transform : t.shopUI);
		string[] pages = { "GoldShop", "Sell", "GemShop" }, banners = { "WeaponBanner", "OffHandBanner", "ArmorBanner", "HelmetBanner", "ShoulderBanner" };
		for (int i = 0; i < 3; i++)
		{
			t.pagebuttons[i].name = pages[i] + "Tab";
			Fill.Pulse(Fill.Label(t.pagebuttons[i], pages[i]));
		}
		for (int i = 0; i < 5; i++)
		{
			t.BuyCategories[i].name = banners[i];
			// Only the first category, WeaponBanner, starts selected.
			t.BuyCategories[i].isOn = i == 0;
			Fill.Pulse(Fill.Label(t.BuyCategories[i], banners[i].Replace("Banner", "")));
			t.CostOfItems[i].name = "Price" + i;
			t.NamesEquipmentList[i].name = "ItemName" + i;
			t.TextsLevelEquipmentList[i].name = "ItemLevel" + i;
			t.ClassEquipmentList[i].name = "ItemClass" + i;
		}
		for (int i = 0; i < 10; i++) t.PricingSellingEquipment[i].name = "SellPrice" + i;
		for (int i = 0; i < 6; i++)
		{
			t.PotionsPricesList[i].name = "PotionPrice" + i;
			t.PotionsAmount[i].name = "PotionCount" + i;
		}
		Fill.Pulse(t.ListOfUniqueBox.Concat(t.UniqueBoxListSellingInventory).Concat(new[] { t.SellConfirmUniqueBoxImage, t.CurrentBuyGoldArmorUniqueBox, t.NewBuyGoldArmorUniqueBox }).ToArray());
		Fill.Pulse(t.BuyPotionButton.transform, t.MoneyCostPotionObj.transform);
		t.EXPBOOST_BTN.AddComponent<Button>();
		t.REMOVEADS_BTN.AddComponent<Button>();
		t.PotionTitleList = new[] { "Small Health Potion", "Health Potion", "Large Health Potion", "Small Mana Potion", "Mana Potion", "Large Mana Potion" };
		// i % 3 picks 50, 150 or 400, and i < 3 picks HP over MP. For i = 4 this gives "Mana
		// Potion: restores 150 MP.", matching PotionPrices[4].
		t.PotionDescriptionList = t.PotionTitleList.Select((n, i) => n + ": restores " + (i % 3 == 0 ? 50 : i % 3 == 1 ? 150 : 400) + (i < 3 ? " HP." : " MP.")).ToArray();
		t.PotionPrices = new[] { 50, 150, 400, 50, 150, 400 };
	}

	// ---- 3: house interior ----
	static void House()
	{
		GameScene();
		Fill.Obj("DisableSpawner").AddComponent<DisableSpawner>();
		// The house spawner sits on ground at z = 10 with spawn distance 8.
		Spawner(10, 8);
		Door("HouseDoor", 0, -6, 2, 1, 8);
	}

	// ---- 4-18: stages ----
	static void Stage()
	{
		var c = GameScene();
		var h = Fill.Obj("HelpOverlay", c).AddComponent<HelpOverlayScreenUI>();
		h.HelpScreenCanvas = Fill.Group("HelpScreen", h.transform, 0);
		Fill.Refs(h, "ImagesForHelpScreen:4", f => h.HelpScreenCanvas.transform);
		Fill.Label(h.HelpImage, "Tap to close the help.").name = "HelpText";
		var weather = Fill.Obj("WeatherParticles").AddComponent<WeatherParticleChoosing>();
		var w = Fill.Obj("Weather", weather.transform);
		// All three weather effects start inactive.
		foreach (string n in new[] { "Rain", "Snow", "Ash" }) Fill.Add<ParticleSystem>(n, w.transform).gameObject.SetActive(false);
		Spawner(22, 14);
		var pickups = new[] { HealthOrb, ManaOrb, ExpOrb, GoldOrb, GoldCoin, HealthPotion, ItemLoot };
		// Pickups line up along x = 3, 5, … 15. Unity names each instance "<prefab>(Clone)", and
		// Commands.Find also answers to the bare prefab name.
		for (int i = 0; i < pickups.Length; i++) Object.Instantiate(pickups[i], new Vector3(3 + 2 * i, 0, 0), Quaternion.identity);
		Object.Instantiate(ItemDropper, new Vector3(-4, 0, 0), Quaternion.identity);
		// The stage exit is 60 wide at z = -10 and leads back to town, entrance 0.
		Door("StageExit", 0, -10, 2, 0, 60);
	}
}
