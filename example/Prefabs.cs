// The example's prefabs, built in code as the engine would load them: heroes, enemies, items and shop lists, the
// canvases CharacterSpawner makes, notifications, pickups, projectiles, damage areas and one blank effect.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WhatBuff = BuffManager.WhatIsBuffedEnum;
using WhatDebuff = BuffManager.WhatIsDebuffedEnum;

public static partial class ExampleGame
{
	/// <summary>CharacterSpawner.characterToChoose, in the order the main menu stores classes: class 1 (UI 1) Warrior,
	/// class 2 (UI 2) Archer, class 3 (UI 0) Mage.</summary>
	public static GameObject[] Heroes;
	/// <summary>
	/// Plain level 2 goblin, level 3 Strong-prefixed goblin with a rectangular charge area, and a
	/// level 4 unique shaman that buffs itself instead of striking an area.
	/// </summary>
	public static GameObject Enemy, PrefixEnemy, UniqueEnemy;
	public static GameObject Weapon, Armour, Missing, Catalogue;
	/// <summary>
	/// Every shop item, in the order Item makes them, so the index is ((d*3+c)*5+tab)*5+k; for
	/// example Items[6] is d 0, c 0, tab 1, k 1, "NormalFineShield".
	/// </summary>
	public static readonly List<GameObject> Items = new List<GameObject>();
	/// <summary>
	/// Filled by BuildCanvases; SecurityKeyManager stays a bare prefab with no components added
	/// here.
	/// </summary>
	public static GameObject SecurityKeyManager, MenuCanvas, LevelCompleteCanvas, CharacterCanvas, InAppCanvas, MSGUICanvas, YesNoPopUpCanvas;
	public static GameObject NotificationManagerPrefab, BuffIcon;
	public static GameObject HealthOrb, ManaOrb, ExpOrb, GoldOrb, GoldCoin, HealthPotion, PotionEffect, ItemLoot, ItemDropper;
	/// <summary>
	/// Arrow goes to the Archer through ProjectileChoose, Bolt to the Mage's
	/// CharacterStats.Projectile; the Player areas serve hero skills and the Enemy areas serve
	/// ChargeAttacks.
	/// </summary>
	public static GameObject Arrow, Bolt, PlayerCircle, PlayerRect, EnemyCircle, EnemyRect, LavaPool, Effect, Aura;
	public static Sprite Icon;

	/// <summary>
	/// Index d everywhere below: prefab names, resource paths and the d+1 scaling of stats and
	/// pickups; four entries, matching every d &lt; 4 loop.
	/// </summary>
	static readonly string[] Diffs = { "Normal", "Hard", "VeryHard", "Insane" };
	/// <summary>
	/// Index k, also cast to EquipmentStats.TypeOfEquipment, so the order must match that enum.
	/// </summary>
	static readonly string[] Grade = { "Plain", "Fine", "Rare", "Epic", "Legend" };
	/// <summary>
	/// Gear[c][tab]: one row per class index c, and tab 0 is always the weapon (WeaponStats) while
	/// tabs 1 to 4 become ArmorStats2; tab is also cast to EquipmentType.
	/// </summary>
	static readonly string[][] Gear =
	{
		new[] { "Sword", "Shield", "Plate", "Helm", "Pauldron" },
		new[] { "Bow", "Quiver", "Leather", "Hood", "Mantle" },
		new[] { "Staff", "Orb", "Robe", "Circlet", "Shawl" },
	};

	/// <summary>
	/// With a RectTransform on the root, Fill.Obj gives every child made under it a RectTransform
	/// as well.
	/// </summary>
	static GameObject UiPrefab(string name)
	{
		var g = EngineHost.CreatePrefab(name);
		g.AddComponent<RectTransform>();
		return g;
	}

	/// <summary>A particle effect with two particle children (skills play the children, buffs stop them all).</summary>
	static GameObject Particles(string name)
	{
		var g = EngineHost.CreatePrefab(name);
		g.AddComponent<ParticleSystem>();
		// Two children, Part0 and Part1, beside the root's own ParticleSystem.
		for (int i = 0; i < 2; i++) Fill.Add<ParticleSystem>("Part" + i, g.transform);
		return g;
	}

	/// <summary>
	/// Order matters: Effect before projectiles and pickups that default to it, items before
	/// ItemLoot and the heroes' catalogue, areas and LavaPool before skills and enemies, pickups
	/// before enemy loot, canvases before heroes.
	/// </summary>
	static void BuildPrefabs()
	{
		// Items must start empty so the fixed indices 0, 6 and 10 used below pick the intended
		// prefabs on a rebuild.
		Items.Clear();
		Icon = Fill.Asset<Sprite>("Icon");
		Effect = Particles("Effect");
		Effect.AddComponent<SelfDestroy>().AliveTime = 2.5f;
		Aura = Particles("Aura");
		PotionEffect = EngineHost.CreatePrefab("PotionEffect");
		PotionEffect.AddComponent<ParticleSystem>();
		PotionEffect.AddComponent<SFX_Sound>();
		// PotionEffect later serves as HealthPotion's pickup particle instead of Effect.
		PotionEffect.AddComponent<PotionHealing>().Sounds = Fill.Asset<AudioClip>("Gulp");
		SecurityKeyManager = EngineHost.CreatePrefab("SecurityKeyManager");
		BuildItems();
		Arrow = Projectile("Arrow");
		Bolt = Projectile("Bolt");
		// Same Area shape for each pair; only the setup script differs between the hero's and the
		// enemies' versions.
		PlayerCircle = Area("PlayerCircle", false).AddComponent<ProjectorColliderSetup2_Player>().gameObject;
		PlayerRect = Area("PlayerRect", true).AddComponent<ProjectorColliderSetup_Player>().gameObject;
		EnemyCircle = Area("EnemyCircle", false).AddComponent<ProjectorColliderSetup2>().gameObject;
		EnemyRect = Area("EnemyRect", true).AddComponent<ProjectorColliderSetup>().gameObject;
		LavaPool = EngineHost.CreatePrefab("LavaPool");
		// A 1.5 radius trigger raised 0.5; ChargeAttacks summons it as SummonEnemySpawner.
		Trigger(LavaPool, 1.5f);
		LavaPool.AddComponent<LavaDamage>().Damage = 3;
		BuildPickups();
		BuildCanvases();
		// Arguments after the shot are STR, DEX, INT, VIT and WIS; only the Warrior has no shot
		// and so fights at melee range.
		Heroes = new[]
		{
			Hero("Warrior", CharacterStats.CharacterClass.Warrior, null, 5, 2, 1, 3, 1),
			Hero("Archer", CharacterStats.CharacterClass.Archer, Arrow, 2, 5, 1, 2, 2),
			Hero("Mage", CharacterStats.CharacterClass.Mage, Bolt, 1, 1, 5, 2, 3),
		};
		// Arguments: prefab name, shown name, prefix, Normal level, buffer (self-buff instead of
		// area attack) and rect (rectangular area).
		Enemy = EnemyPrefab("Goblin", "Goblin", CharacterStats.EnemyPrefix.None, 2, false, false);
		PrefixEnemy = EnemyPrefab("StrongGoblin", "Goblin", CharacterStats.EnemyPrefix.Strong, 3, false, true);
		UniqueEnemy = EnemyPrefab("GoblinShaman", "Goblin Shaman", CharacterStats.EnemyPrefix.None, 4, true, false);
		// Nimble enough that the heroes miss it now and then (a hit misses when a 0..99 roll plus accuracy is below evasion).
		UniqueEnemy.GetComponent<CharacterStats>().BASE_Evasion = 30;
	}

	// ---- items: for each difficulty and class a shop list of 25 (five per shop tab), all in the catalogue ----
	static void BuildItems()
	{
		// Appended only to the catalogue, never to Items, so no shop list offers it.
		Missing = EngineHost.CreatePrefab("MISSING");
		var m = Missing.AddComponent<EquipmentStats>();
		m.Name = "MISSING";
		m.IconUISprite = Icon;
		// Four difficulties by three classes gives 12 shop lists of 25, 300 items in all.
		for (int d = 0; d < 4; d++)
			for (int c = 0; c < 3; c++)
			{
				// Diffs[d] followed by the enum name of class c and "Inv".
				var list = EngineHost.CreatePrefab(Diffs[d] + (CharacterStats.CharacterClass)c + "Inv");
				var inv = list.AddComponent<InventoryList>();
				inv.ListOfAllEquipableItems = new List<GameObject>();
				// tab outer and k inner, so each run of five holds one gear piece in all five
				// grades.
				for (int tab = 0; tab < 5; tab++)
					for (int k = 0; k < 5; k++) inv.ListOfAllEquipableItems.Add(Item(d, c, tab, k));
				// One list object serves both the gold shop path and the gem shop path.
				EngineHost.RegisterResource("ShopInventoryList/" + Diffs[d] + "/" + (CharacterStats.CharacterClass)c + "Inv", list);
				EngineHost.RegisterResource("ShopInventoryListGem/" + Diffs[d] + "/" + (CharacterStats.CharacterClass)c + "Inv", list);
			}
		// Items[0] is NormalPlainSword (a WeaponStats) and Items[10] is NormalPlainPlate (tab 2,
		// an ArmorStats2).
		Weapon = Items[0];
		Armour = Items[10];
		Catalogue = EngineHost.CreatePrefab("AllEquipableItems");
		// A copy of Items plus Missing at the end, 301 entries; heroes' InventorySystem reads it.
		Catalogue.AddComponent<InventoryList>().ListOfAllEquipableItems = new List<GameObject>(Items) { Missing };
	}

	static GameObject Item(int d, int c, int tab, int k)
	{
		// For example d 2, c 1, tab 0, k 3 gives "VeryHardEpicBow".
		var g = EngineHost.CreatePrefab(Diffs[d] + Grade[k] + Gear[c][tab]);
		EquipmentStats e = tab == 0 ? g.AddComponent<WeaponStats>() : (EquipmentStats)g.AddComponent<ArmorStats2>();
		// Above Normal a " +d" suffix is added: d 2, k 3, tab 0, c 1 shows "Epic Bow +2".
		e.Name = Grade[k] + " " + Gear[c][tab] + (d > 0 ? " +" + d : "");
		e.IconUISprite = Icon;
		e.currentTypeOfEquipment = (EquipmentStats.TypeOfEquipment)k;
		e.equipmentType = (EquipmentStats.EquipmentType)tab;
		// Grade adds 3 levels and difficulty 10: k 4, d 3 needs level 43; the first item needs 1.
		e.RequiredLevel = 1 + 3 * k + 10 * d;
		e.RequiredCharacterClass = (CharacterStats.CharacterClass)c;
		// k 3, d 2, tab 0 costs 4*3*100 = 1200 gold and 4*3*5 = 60 gems; each tab adds 20 gold.
		e.GoldValue = (k + 1) * (d + 1) * 100 + tab * 20;
		e.GemValue = (k + 1) * (d + 1) * 5;
		// Class 0 gear raises STR, class 1 DEX, class 2 INT, each by the grade; VIT is k/2 rounded
		// down, so k 3 gives 1.
		if (c == 0) e.STR = k; else if (c == 1) e.DEX = k; else e.INT = k;
		e.VIT = k / 2;
		// k 3, d 2 gives a 18 to 21 weapon with crit 3, or armour with DEF 1+3+6 = 10 and MaxHP
		// 15.
		if (e is WeaponStats w) { w.Min_DMG = 2 + 2 * k + 5 * d; w.Max_DMG = w.Min_DMG + 3; w.CriticalHitChance = k; }
		else { ((ArmorStats2)e).DEF = 1 + k + 3 * d; e.MaxHP = 5 * k; }
		// Added here, after the stats, so list order follows the d, c, tab, k loops.
		Items.Add(g);
		return g;
	}

	// ---- shots and damage areas ----
	static SphereCollider Trigger(GameObject g, float radius)
	{
		var s = g.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = radius;
		// The sphere sits 0.5 above the object's origin; Projectile raises it further to 1.
		s.center = new Vector3(0, 0.5f, 0);
		return s;
	}

	static GameObject Projectile(string name)
	{
		var g = EngineHost.CreatePrefab(name);
		Trigger(g, 0.5f).center = new Vector3(0, 1, 0);
		// Effect must exist before any projectile is built.
		g.AddComponent<ProjectileShooter>().DeathParticle = Effect;
		return g;
	}

	/// <summary>A projector area: raised 5 by its script, its collider reaches 4 below (the ground) along the projector's forward.</summary>
	static GameObject Area(string name, bool rect)
	{
		var g = EngineHost.CreatePrefab(name);
		g.AddComponent<Projector>().orthographic = true;
		if (rect)
		{
			// The box spans 2 to 6 units along the projector's forward axis and 1 by 1 across.
			var b = g.AddComponent<BoxCollider>();
			b.isTrigger = true;
			b.size = new Vector3(1, 1, 4);
			b.center = new Vector3(0, 0, 4);
		}
		else
		{
			// Capsule of height 10 along its default axis, centred 4 along forward like the box.
			var c = g.AddComponent<CapsuleCollider>();
			c.isTrigger = true;
			c.height = 10;
			c.center = new Vector3(0, 0, 4);
		}
		return g;
	}

	// ---- pickups ----
	static GameObject Pickup(string name, ItemPickUp.TypeOfPickUp type, int min, int max, GameObject item = null, GameObject particle = null)
	{
		var g = EngineHost.CreatePrefab(name);
		Trigger(g, 0.7f);
		// Only item-carrying pickups get the RarityGlow particle child.
		if (item) Fill.Add<ParticleSystem>("RarityGlow", g.transform);
		var p = g.AddComponent<ItemPickUp>();
		p.typeOfPickUp = type;
		p.ItemObject = item;
		// Falls back to the shared Effect when no particle is given.
		p.ParticlePickUp = particle ?? Effect;
		// One range per difficulty, scaled by d+1: the 5 to 10 HealthOrb gives 20 to 40 at d 3.
		for (int d = 0; d < 4; d++) p.PotencyMinMax.Add(new Vector2(min * (d + 1), max * (d + 1)));
		return g;
	}

	static void BuildPickups()
	{
		HealthOrb = Pickup("HealthOrb", ItemPickUp.TypeOfPickUp.HealthRestore, 5, 10);
		ManaOrb = Pickup("ManaOrb", ItemPickUp.TypeOfPickUp.ManaRestore, 5, 10);
		ExpOrb = Pickup("ExpOrb", ItemPickUp.TypeOfPickUp.ExpGain, 10, 15);
		GoldOrb = Pickup("GoldOrb", ItemPickUp.TypeOfPickUp.Gold, 20, 50);
		HealthPotion = Pickup("HealthPotion", ItemPickUp.TypeOfPickUp.HealthRestore, 20, 30, null, PotionEffect);
		// Carries Items[6], the Normal Fine Shield for class 0.
		ItemLoot = Pickup("ItemLoot", ItemPickUp.TypeOfPickUp.AddToInventory, 1, 2, Items[6]);
		GoldCoin = EngineHost.CreatePrefab("GoldCoin");
		// The trigger and GoldPickup sit on the child "Coin", not on the GoldCoin root.
		var coin = Fill.Obj("Coin", GoldCoin.transform);
		Trigger(coin, 0.7f);
		var gp = coin.AddComponent<GoldPickup>();
		gp.Gold = 25;
		gp.SoundPickup = Fill.Asset<AudioClip>("Clink");
		ItemDropper = EngineHost.CreatePrefab("ItemDropper");
		// Scatters three GoldCoin prefabs kept for 10, sounding the coin's Clink clip.
		var dp = ItemDropper.AddComponent<ItemsDroperPack>();
		dp.Item = GoldCoin;
		dp.Number = 3;
		dp.LifeTimeItem = 10;
		dp.Sounds = gp.SoundPickup;
	}

	// ---- canvases and notifications ----
	static GameObject Note(string name, bool follow)
	{
		// A Text on a RectTransform; following notes sit 2.5 above the character, the others float
		// upward.
		var n = UiPrefab(name);
		n.AddComponent<Text>();
		if (follow) n.AddComponent<NotificationFollowCharacter>().OffsetPosition = new Vector3(0, 2.5f, 0);
		else n.AddComponent<Floating3D>().PositionDirection = Vector3.up;
		return n;
	}

	static void BuildCanvases()
	{
		NotificationManagerPrefab = EngineHost.CreatePrefab("NotificationManager");
		var nm = NotificationManagerPrefab.AddComponent<NotificationManager>();
		// Player damage, item found, level up and gold follow the character; enemy damage, area
		// name and unique enemy notes float.
		nm.DamagePlayerNotification = Note("DamagePlayerNote", true);
		nm.DamageEnemyNotification = Note("DamageEnemyNote", false);
		nm.ItemFoundNotification = Note("ItemFoundNote", true);
		nm.LevelUpNotification = Note("LevelUpNote", true);
		nm.AreaNameNotification = Note("AreaNameNote", false);
		nm.GoldNotification = Note("GoldNote", true);
		nm.UniqueEnemySpawnedNotification = Note("UniqueEnemyNote", false);

		BuffIcon = UiPrefab("BuffIcon");
		// Starts invisible, with its Fill image emptied.
		BuffIcon.AddComponent<CanvasGroup>().alpha = 0;
		BuffIcon.AddComponent<Image>();
		Fill.Add<Image>("Fill", BuffIcon.transform).fillAmount = 0;

		MenuCanvas = UiPrefab("MenuCanvas");
		Fill.Refs(MenuCanvas.AddComponent<CharacterHUD>());
		// Buttons is given three fresh children, each then gets an Image.
		var sk = Fill.Refs(MenuCanvas.AddComponent<SkillChooser>(), "Buttons:3");
		foreach (var b in sk.Buttons) b.AddComponent<Image>();
		var bi = MenuCanvas.AddComponent<PlayerBuffIconSystem>();
		// Set before Refs, which skips any reference that is already set.
		bi.ImageObj = BuffIcon;
		Fill.Refs(bi);

		LevelCompleteCanvas = UiPrefab("LevelCompleteCanvas");
		var e = LevelCompleteCanvas.AddComponent<EndOfLevelUI>();
		// Win and Lose screens hang under a transparent fade and start at scale zero.
		e.Fade = Fill.Group("Fade", LevelCompleteCanvas.transform, 0);
		e.WinScreen = Fill.Rect("WinScreen", e.Fade.transform);
		e.LoseScreen = Fill.Rect("LoseScreen", e.Fade.transform);
		e.LoseScreen.gameObject.AddComponent<CanvasGroup>();
		e.WinScreen.localScale = e.LoseScreen.localScale = Vector3.zero;
		// statNumbers, rankTXT, NextLevelBTN and every field starting with "Weapon" go under
		// WinScreen, all others under LoseScreen; statNumbers gets four entries.
		Fill.Refs(e, "statNumbers:4", f => f == "statNumbers" || f == "rankTXT" || f == "NextLevelBTN" || f.StartsWith("Weapon") ? e.WinScreen : e.LoseScreen);
		string[] stat = { "EXPReward", "GoldReward", "Kills", "Difficulty" };
		// Refs named them statNumbers0 to statNumbers3; these names say which stat each shows.
		for (int i = 0; i < 4; i++) e.statNumbers[i].name = stat[i];
		e.rankTXT.name = "Rank";
		// Refs names children after fields, so without renaming this text and CharacterUI's would
		// both be called TotalGoldText.
		e.TotalGoldText.name = "LoseGold";
		Fill.Pulse(e.NextLevelBTN, e.ResapwnIMGBTN);

		CharacterCanvas = UiPrefab("CharacterCanvas");
		var cu = Fill.Refs(CharacterCanvas.AddComponent<CharacterUI>());
		cu.TotalGoldText.name = "CharacterGold";
		cu.TotalGemsText.name = "CharacterGems";
		var iu = CharacterCanvas.AddComponent<InventoryUIManager>();
		iu.TickAndXImages = new[] { Fill.Asset<Sprite>("Tick"), Fill.Asset<Sprite>("X") };
		iu.InventoryHolder = Fill.Obj("InventoryHolder", CharacterCanvas.transform);
		// BagTitle comes first, so the ten slots are children 1 to 10 of the holder.
		Fill.Obj("BagTitle", iu.InventoryHolder.transform);
		for (int i = 1; i <= 10; i++)
		{
			var slot = Fill.Obj("Slot" + i, iu.InventoryHolder.transform);
			foreach (string part in new[] { "Frame", "Border", "Icon", "Mark" }) Fill.Add<Image>(part, slot.transform);
			// Child 1 is the Border image made just above.
			Fill.Pulse(slot.transform.GetChild(1));
		}

		InAppCanvas = UiPrefab("InAppCanvas");
		// Hidden until shown, with a Background button child.
		InAppCanvas.AddComponent<CanvasGroup>().alpha = 0;
		Fill.Add<Button>("Background", InAppCanvas.transform);
		var iap = InAppCanvas.AddComponent<IAPUI>();
		iap.GemsToBuy = new[] { 100, 300, 500, 1200, 2500, 6500 };
		iap.convertHolder = Fill.Rect("Converter", InAppCanvas.transform);
		iap.convertHolder.localScale = Vector3.zero;
		// The three converter fields go under convertHolder; the null result falls back to the
		// IAPUI object itself.
		Fill.Refs(iap, "buttons:6", f => f == "GemValue" || f == "CoinValue" || f == "convertSlider" ? iap.convertHolder : null);
		for (int i = 0; i < 6; i++)
		{
			iap.buttons[i].name = "GemPack" + (i + 1);
			// The label is made first sibling, so pack i shows GemsToBuy[i], for example "100
			// gems" for GemPack1.
			Fill.Label(iap.buttons[i], iap.GemsToBuy[i] + " gems");
		}

		MSGUICanvas = UiPrefab("MSGUI_Canvas");
		MsgUi(MSGUICanvas);
		YesNoPopUpCanvas = UiPrefab("YesNoPopUp_Canvas");
		YesNo(YesNoPopUpCanvas);
	}

	static void MsgUi(GameObject root) { Fill.Refs(root.AddComponent<MSGSystem>()); }

	static void YesNo(GameObject root)
	{
		// Hidden at start; its TextMessage child is renamed from the field name to PopUpText.
		root.AddComponent<CanvasGroup>().alpha = 0;
		Fill.Refs(root.AddComponent<YesNoPopUp>()).TextMessage.name = "PopUpText";
	}

	// ---- characters ----
	static void Hits(GameObject g)
	{
		var hits = Fill.Obj("GotHitPositions", g.transform);
		// Hit0 at chest height, Hit1 higher and slightly forward; puffPosition sits 0.5 above the
		// feet.
		Fill.Obj("Hit0", hits.transform, false, 0, 1, 0);
		Fill.Obj("Hit1", hits.transform, false, 0, 1.5f, 0.3f);
		Fill.Obj("puffPosition", g.transform, false, 0, 0.5f, 0);
	}

	static void Body(GameObject g, int sources)
	{
		var cc = g.AddComponent<CharacterController>();
		// Centre 1 and height 2 make the capsule run from the feet at 0 to 2.
		cc.center = new Vector3(0, 1, 0);
		cc.radius = 0.5f;
		cc.height = 2;
		// Heroes get three sources, enemies two.
		for (int i = 0; i < sources; i++) g.AddComponent<AudioSource>();
		Hits(g);
	}

	static GameObject Hero(string name, CharacterStats.CharacterClass cls, GameObject shot, int str, int dex, int intl, int vit, int wis)
	{
		var h = EngineHost.CreatePrefab(name);
		// CharacterAttack finds heroes by this "Player" tag and enemies by "Enemy".
		h.tag = "Player";
		h.layer = 10;
		Body(h, 3);
		var an = h.AddComponent<Animator>();
		for (int id = 1; id <= 3; id++)
		{
			// The attack clip's hit frame and end, the skill clip's end.
			an.AddClipEvent("AttackID", id, 0.2f, "CheckIfHittedAnythingAndDamage");
			an.AddClipEvent("AttackID", id, 0.4f, "ResetAttackID");
			an.AddClipEvent("SkillID", id, 0.3f, "ResetSkillID");
		}
		h.AddComponent<CharacterSystem>().IsHero = true;
		// Only engine references are filled here; PlayerManager's game script fields stay unset.
		Fill.Refs(h.AddComponent<PlayerManager>());
		// Before PlayerCharacterUI, whose Start reads doesShootProjectile once.
		if (cls == CharacterStats.CharacterClass.Archer) h.AddComponent<ProjectileChoose>().Projectile = shot;
		h.AddComponent<CharacterMotor>().DefaultCharacterWalkingSpeed = 5;
		h.AddComponent<CharacterAttack>();
		var inv = h.AddComponent<InventorySystem>();
		// The catalogue from BuildItems, so it must be built before any hero.
		inv.AllEquipableItems = Catalogue.GetComponent<InventoryList>();
		Fill.Refs(inv);
		h.AddComponent<PlayerCharacterUI>();
		var s = h.AddComponent<CharacterStats>();
		s.characterClass = cls;
		// Relies on CharacterBuildType and CharacterClass sharing numeric values.
		s.characterBuildType = (CharacterStats.CharacterBuildType)(int)cls;
		s.STR = str; s.DEX = dex; s.INT = intl; s.VIT = vit; s.WIS = wis;
		// Any shot means a 10 unit range, otherwise 2.5.
		s.PrimaryWeaponDistance = shot ? 10 : 2.5f;
		// Only the Mage shoots through CharacterStats.Projectile, which launchProjectile
		// instantiates; the Archer's shot goes through ProjectileChoose instead.
		if (shot && cls == CharacterStats.CharacterClass.Mage) { s.doesShootProjectile = true; s.Projectile = shot; }
		var st = h.AddComponent<CharacterStatus>();
		st.notificationManagerObj = NotificationManagerPrefab;
		// Set before Refs so these keep Effect rather than being replaced by blank children.
		st.HitParticle = st.LevelUpFx = st.PuffObject = Effect;
		Fill.Refs(st);
		// Three particle positions, named ParticlePositions0 to ParticlePositions2.
		Fill.Refs(h.AddComponent<BuffManager>(), "ParticlePositions:3");
		h.AddComponent<MiniMapPoint>();
		Fill.Add<ParticleSystem>("ChargingParticle", h.transform);
		var cam = Fill.Obj("Camera", h.transform);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera is a child of the hero, tagged MainCamera.
		cam.AddComponent<CameraFollowPlayer>().Player = h;
		// A child component, not an item prefab, so it appears in neither Items nor the catalogue.
		var armour = Fill.Obj("StarterArmor", h.transform).AddComponent<ArmorStats2>();
		armour.Name = "Starter Armour";
		armour.RequiredCharacterClass = cls;
		armour.DEF = 3;
		armour.VIT = 1;
		var holder = Fill.Obj("SkillHolder", h.transform);
		holder.tag = "SkillHolder";
		holder.AddComponent<AudioSource>();
		var t = holder.transform;
		// Each class gets three skills using animations 1 to 3: a circular area, a self-buff and a
		// costly rectangular area.
		if (cls == CharacterStats.CharacterClass.Warrior)
		{
			Area(Skill(t, "Whirlwind", 1, 5, 1.5f), false, 10, 15);
			Buff(Skill(t, "IronSkin", 2, 8, 3), WhatBuff.FrozenArmor, 0, 7, 14);
			// The Warrior's Charge strikes a rectangle, stuns for 2 s and dashes forward.
			Dash(Debuff(Area(Skill(t, "Charge", 3, 20, 3), true, 15, 20), WhatDebuff.Stun, 0, 0, 2));
		}
		else if (cls == CharacterStats.CharacterClass.Archer)
		{
			Debuff(Area(Skill(t, "ArrowRain", 1, 5, 1.5f), false, 8, 12), WhatDebuff.Bleed, 0, 3, 1);
			Buff(Skill(t, "Shadow", 2, 6, 3), WhatBuff.Stealth, 0, 0, 8);
			Debuff(Area(Skill(t, "FrostShot", 3, 20, 3), true, 12, 16), WhatDebuff.Cold, 0, 2, 1);
		}
		else
		{
			// Steal life works on the damage actually dealt, as passed by
			// CharacterAttack.DamageArea.
			Debuff(Area(Skill(t, "Drain", 1, 5, 1.5f), false, 10, 14), WhatDebuff.StealLife, 0, 30, 1);
			Buff(Skill(t, "Focus", 2, 6, 3), WhatBuff.AttributePoints, 2, 5, 10);
			Debuff(Area(Skill(t, "Weaken", 3, 20, 3), true, 12, 16), WhatDebuff.StatPoints, 7, 5, 5);
		}
		return h;
	}

	/// <summary>
	/// Shared defaults for every skill; Area, Buff and Debuff then change only their own fields.
	/// </summary>
	static Skill Skill(Transform holder, string name, int anim, int mana, float cooldown)
	{
		var k = Fill.Obj(name, holder).AddComponent<Skill>();
		k.SkillName = name;
		k.SkillLevel = 1;
		k.skillIcon = k.BuffIcon = Icon;
		k.AnimationID = anim;
		k.AnimationDelay = 0.2f;
		k.castTimeInSeconds = 0.6f;
		k.manaCost = mana;
		k.CoolDown = cooldown;
		k.showChargingParticle = true;
		// The sound clip carries the skill's own name.
		k.SpecialAttackSound = Fill.Asset<AudioClip>(name);
		k.areaDamage_particleDelay = new[] { 0.1f };
		k.areaDamage_HowLongParticleExists = 1;
		k.areaDamage_HowLongTillParticleAppears = 0.2f;
		k.areaDamaage_Particle = Effect;
		k.ParticleEffectOnTarget = k.ParticleEffectPerStun = Aura;
		k.buffPosition = BuffManager.BuffPosition.Center;
		return k;
	}

	static Skill Area(Skill k, bool rect, float min, float max)
	{
		k.isSkillAreaDamage = true;
		// Rectangles use PlayerRect with size 2 and ratio 1.5, aimed in front at offset (1, 0, 1);
		// circles use PlayerCircle with size 3 and ratio 1.
		k.areaDamage_Obj = rect ? PlayerRect : PlayerCircle;
		k.areaDamage_OrthoSize = rect ? 2 : 3;
		k.areaDamage_AR = rect ? 1.5f : 1;
		k.Min_SkillDamage = min;
		k.Max_SkillDamage = max;
		k.areaDamage_isFront = rect;
		if (rect) k.areaDamage_Offset = new Vector3(1, 0, 1);
		return k;
	}

	static Skill Buff(Skill k, WhatBuff what, int stat, int much, float seconds)
	{
		k.isBuffSpell = true;
		k.whatIsBuffedID = what;
		k.StatID = stat;
		k.howMuchIsBuffed = much;
		k.howLongBuffLastsInSeconds = seconds;
		return k;
	}

	static Skill Debuff(Skill k, WhatDebuff what, int stat, int much, float seconds)
	{
		// A debuff also sets isBuffSpell and shares the amount and duration fields with Buff.
		k.isBuffSpell = k.isDebuffSpell = true;
		k.whatIsDebuffedID = what;
		k.StatID = stat;
		k.howMuchIsBuffed = much;
		k.howLongBuffLastsInSeconds = seconds;
		return k;
	}

	static void Dash(Skill k)
	{
		k.isMovingWhileUsingSkill = true;
		k.howLongWaitBeforeMove = 0.1f;
		k.directionOfMovement = 1;
		// After a 0.1 s wait it moves 12 units per second for 0.3 s, 3.6 units, passing through
		// enemies.
		k.speedOfMovement = 12;
		k.howLongMovementLastsInSeconds = 0.3f;
		k.ignoreCollisionWithEnemy = true;
		k.ImmobilizePlayer = true;
		k.ImmobilizePlayerTime = 0.5f;
	}

	static GameObject EnemyPrefab(string name, string shown, CharacterStats.EnemyPrefix prefix, int level, bool buffer, bool rect)
	{
		var g = EngineHost.CreatePrefab(name);
		g.tag = "Enemy";
		// Layer 8 and tag "Enemy", against the hero's layer 10 and tag "Player".
		g.layer = 8;
		Body(g, 2);
		g.AddComponent<Animator>();
		g.AddComponent<CharacterSystem>();
		var s = g.AddComponent<CharacterStats>();
		s.isEnemy = true;
		s.EnemyName = shown;
		s.enemyPrefix = prefix;
		s.characterBuildType = CharacterStats.CharacterBuildType.Strenght;
		s.STR = 2; s.DEX = 2; s.VIT = 0; s.WIS = 1;
		s.BASE_Defence = 2;
		s.BASE_MeleeDMG = 2;
		// Each harder difficulty adds 5 levels: a level 4 enemy is level 19 at the last one.
		s.LevelNormal = level; s.LevelHard = level + 5; s.LevelVeryHard = level + 10; s.LevelUltimate = level + 15;
		// A level 2 goblin gives 20, 40, 60 and 80 EXP across the four difficulties.
		s.EXP_GivenForKillNormal = 10 * level; s.EXP_GivenForKillHard = 20 * level; s.EXP_GivenForKillVeryHard = 30 * level; s.EXP_GivenForKillUltimate = 40 * level;
		s.MovementSpeed = 2.5f;
		// AICharacterController walks at MovementSpeed and waits AttackWaitTurnSpeed seconds
		// between attacks.
		s.AttackWaitTurnSpeed = 1.5f;
		g.AddComponent<AICharacterController>();
		g.AddComponent<CharacterAttack>();
		var st = g.AddComponent<CharacterStatus>();
		st.Name = shown;
		st.HitParticle = st.PuffObject = st.LevelUpFx = Effect;
		Fill.Refs(st);
		Fill.Refs(g.AddComponent<BuffManager>(), "ParticlePositions:3");
		var ch = g.AddComponent<ChargeAttacks>();
		ch.ChargeAttackSoundBefore = Fill.Asset<AudioClip>("Charge");
		ch.ChargeAttackSoundAfter = Fill.Asset<AudioClip>("Boom");
		ch.ParticleEffectOnTarget = ch.ParticleEffectPerStun = ch.ChargingParticle = Aura;
		ch.IconSprite = Icon;
		ch.buffPosition = BuffManager.BuffPosition.Center;
		if (buffer)
		{
			// Casts a buff on itself: +3 melee damage (times difficulty + 1) for 8 s.
			ch.isAreaDamage = false;
			ch.CastSpeedOfBuff = 1;
			ch.whatIsBuffedEnmu = WhatBuff.StatsPoints;
			ch.StatID = 2;
			ch.howMuchIsBuffed = 3;
			ch.howLongBuffLastsInSeconds = 8;
		}
		else
		{
			// Rectangular areas strike forward and chill, circular ones bleed; both deal 6 to 10
			// after 1.5 s.
			ch.DamageArea = rect ? EnemyRect : EnemyCircle;
			ch.AR = rect ? 1.5f : 1;
			ch.OrthoS = 2.5f;
			ch.AttackDelay = 1.5f;
			ch.MinDamage = 6;
			ch.MaxDamage = 10;
			ch.forwardAttack = rect;
			// One particle, so each per-particle array holds exactly one entry.
			ch.DamageAreaParticle = new[] { Effect };
			ch.DamageParticleDelays = new[] { 0.5f };
			ch.DamageParticleDestroyDelay = new[] { 1f };
			ch.isParticleStretching = new[] { true };
			ch.isParticleCone = new[] { false };
			ch.yOffsetOnParticles = new[] { 0f };
			ch.isAreaDMGDebuff = true;
			ch.whatIsDebuffedID = rect ? WhatDebuff.Cold : WhatDebuff.Bleed;
			ch.howMuchIsBuffed = 2;
			ch.howLongBuffLastsInSeconds = 1;
			ch.SummonEnemySpawner = LavaPool;
			// Summons one or two LavaPools.
			ch.MinMaxSummon = new Vector2(1, 2);
		}
		var loot = g.AddComponent<LootDropSystem>();
		// The same four drops fill all four drop lists, one per difficulty like the loop below.
		foreach (var list in new[] { loot.PossibleItemDrops1, loot.PossibleItemDrops2, loot.PossibleItemDrops3, loot.PossibleItemDrops4 })
			list.AddRange(new[] { HealthOrb, ManaOrb, GoldOrb, ItemLoot });
		foreach (var list in new[] { loot.PercentageOfPossibleDrop1, loot.PercentageOfPossibleDrop2, loot.PercentageOfPossibleDrop3, loot.PercentageOfPossibleDrop4 })
			list.AddRange(new[] { 35, 25, 25 });
		// Each difficulty drops one or two items with a 20 chance of none.
		for (int d = 0; d < 4; d++)
		{
			loot.NumberOfPossibleDrops.Add(new Vector2(1, 2));
			loot.NothingDropChance.Add(20);
		}
		g.AddComponent<EnemyDie>();
		return g;
	}
}
