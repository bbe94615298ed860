/*
 * Drives the town's equipment shop and potion shop screens. It slides the panels in and out with
 * DOTween, fills icon, price and stat widgets from EquipmentStats components, and buys or sells
 * through the player's InventorySystem and the CharacterHUD potion counts. OpenCloseShop(true) has
 * to run before any equipment page is drawn, because it loads the gold and gem stock lists that
 * UpdateIconList and BuyConfirmShow index. changePage then picks the active list through
 * TypeOfShop, while the sell page shows the inventory ten slots at a time through
 * currentlyBagSelected. Each confirm dialog records its item in a field that the later SellItem,
 * BuyItem or BuyPotion call acts on, so the Show call must come first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class TownUI : MonoBehaviour {

	public CanvasGroup bgCanvasGroup;
	public RectTransform shopUI;
	public RectTransform potionShopUI;

	/// <summary>
	/// Page tab buttons, indexed the same way as Menus. The first child of each holds a Text and a
	/// pulsetween, and changePage animates both.
	/// </summary>
	public Transform[] pagebuttons; //change page
	/// <summary>
	/// One panel per page, each needing a RectTransform and a CanvasGroup. changePage fades all of
	/// them out and fades only the chosen index back in.
	/// </summary>
	public GameObject[] Menus; //Menu, char, sell, buy
	public GameObject SellConfirmHolder;
	public GameObject BuyConfirmHolder;
	public GameObject BuyGemConfirmHolder;
	public GameObject BuyPotionConfirm;
	public UnityEngine.UI.Image SellFade;
	public UnityEngine.UI.Image BuyFade;
	public UnityEngine.UI.Image BuyGemFade;
	public Toggle[] BuyCategories;
	public Image[] BuySlots;
	/// <summary>
	/// Height of this canvas's rect, read once in Start. A panel parked at this y offset sits a
	/// full height above its open position, which is 0 for the equipment shop and 25 for the potion
	/// shop.
	/// </summary>
	private float TopOfScreen;

	//NEW VARIABLES SET

	public Image CurerntPotionSelectedImage;
	public Text CurerntPotionSelectedDescription;
	public Text[] PotionsPricesList;
	public Text CurrentPotionPrice;
	public Text CurrentPotionAmount;
	public Text[] PotionsAmount;
	public Text CurrentPotionName;
	/// <summary>
	/// Parallel tables indexed by potion ID 0-5. IDs 0-2 are health potions; IDs 3-5 are mana
	/// potions, reached on the HUD as index ID-3.
	/// </summary>
	public Sprite[] PotionList; //6
	public string[] PotionTitleList; //6
	public string[] PotionDescriptionList; //6
	public int[] PotionPrices; //6
	/// <summary>
	/// Potion ID recorded by BuyPotionConfirmShow and spent by BuyPotion.
	/// </summary>
	private int ViewingCurrentPotionID;
	public GameObject BuyPotionButton;
	public GameObject MoneyCostPotionObj;

	public Text TotalGoldText;
	public Text TotalGemsText;
	public Text TotalGoldTextPotion;
	public Text TotalGemsTextPotion;

	/// <summary>
	/// Rarity palettes indexed by the int value of EquipmentStats.currentTypeOfEquipment, five
	/// entries each, so that enum's values must stay within 0-4. col tints the unique box, colGlow
	/// the glow, and ColorText item names. Entry 0 is fully transparent in col and colGlow and
	/// white in ColorText.
	/// </summary>
	private Color[] col = new Color[] {
		new Color (1f, 1f, 1f, 0f),
		new Color (0.1176f, 0.9921f, 0.5529f, 1f),
		new Color (0.1176f, 0.4549f, 0.9921f, 1f),
		new Color (0.7568f, 0.1176f, 0.9921f, 1f),
		new Color (0.9921f, 0.7019f, 0.11764f, 1f)
	};
	private Color[] colGlow = new Color[] {
		new Color (1f, 1f, 1f, 0f),
		new Color (0.1176f, 0.9921f, 0.5529f, 1f),
		new Color (0.23921f, 0.1058f, 0.9647f, 1f),
		new Color (0.9411f, 0.0901f, 0.3607f, 1f),
		new Color (0.9686f, 0.4627f, 0.10196f, 1f)
	};
	private Color[] ColorText = new Color[] {
		new Color (1f, 1f, 1f, 1f),
		new Color (0.3176f, 1f, 0.7529f, 1f),
		new Color (0.3176f, 0.6549f, 1f, 1f),
		new Color (0.8568f, 0.3176f, 1f, 1f),
		new Color (1f, 0.9019f, 0.31764f, 1f)
	};

	public Image[] ArmoryShop_IconListWhileChoosing;
	public Image[] ListOfUniqueBox;
	public Text[] CostOfItems;
	public Image[] GlowImage;
	/// <summary>
	/// Shop stock: index 0 for gold and index 1 for gems, refilled from Resources on every
	/// OpenCloseShop(true). Each list holds five items per gear tab, in tab order.
	/// </summary>
	private List<GameObject>[] ListOfInventoryToBuy = new List<GameObject>[2];
	/// <summary>
	/// Chooses the ListOfInventoryToBuy entry and the currency in use: 0 for gold, 1 for gems. Only
	/// changePage sets it, on pages 0 and 2.
	/// </summary>
	private int TypeOfShop;

	public Text[] NamesEquipmentList;
	public Text[] TextsLevelEquipmentList;
	public Text[] ClassEquipmentList;

	public Image CurrentBuyGoldArmorImage;
	public Text CurrentBuyGoldArmorNameText;
	public Text CurrentBuyGoldArmorLevelText;
	public Text CurrentBuyGoldArmorClassText;
	public Image CurrentBuyGoldArmorUniqueBox;
	public Image CurrentBuyGoldArmorUniqueGlow;

	//NEW Armor Set

	public Image NewBuyGoldArmorImage;
	public Text NewBuyGoldArmorNameText;
	public Text NewBuyGoldArmorLevelText;
	public Text NewBuyGoldArmorClassText;
	public Image NewBuyGoldArmorUniqueBox;
	public Image NewBuyGoldArmorUniqueGlow;

	public Text NewBuyGoldArmorPrice;

	/// <summary>
	/// Gear tab 0-4 last drawn by UpdateIconList. BuyConfirmShow uses it to turn a row ID into a
	/// list index, and page changes and purchases redraw this same tab.
	/// </summary>
	private int currentTabArmorGoldShop;

	public Text[] CurrentListOfStatNames;
	public Text[] CurrentListOfStatsValues;

	public Text[] NewListOfStatNames;
	public Text[] NewListOfStatsValues;

	/// <summary>
	/// Shop item held between BuyConfirmShow and BuyItem.
	/// </summary>
	private GameObject CurrentEquipObjSelectedToBuy;
	public RectTransform bagBG;
	public RectTransform[] bags;

	public Image[] IconListSellingInventory;
	public Image[] GlowingListSellingInventory;
	public Image[] UniqueBoxListSellingInventory;
	public Text[] PricingSellingEquipment;
	public Text SellTotalPrice;


	/// <summary>
	/// Starts at -1 so the first ChangeBag call always counts as a new bag and redraws. Bag b
	/// covers inventory indices b*10 to b*10+9.
	/// </summary>
	private int currentlyBagSelected = -1;


	//SELL CONFIRM

	public Image SellConfirmGlowImage;
	public Image SellConfirmUniqueBoxImage;
	public Image SellConfirmIconImage;
	public Text SellConfimNameText;
	public Text SellConfirmLevelReqText;
	public Text SellConfirmClassReqText;
	public Text[] SellConfirmListOfStatNames;
	public Text[] SellConfirmListOfStatValues;
	public Text SellConfirmGoldText;

	/// <summary>
	/// Item and inventory index captured by SellConfirmShow for SellItem to use.
	/// </summary>
	private GameObject CurrentlySellConfirmObject;
	private int CurrentlySellConfirmSlot;

	public GameObject EXPBOOST_BTN;
	public GameObject REMOVEADS_BTN;
	/// <summary>
	/// Backing field for _instance, assigned in Start so other components can reach the active shop
	/// UI without holding a reference.
	/// </summary>
	static TownUI instance;

	public static TownUI _instance {
		get{
			return instance;
		}
		set{
			instance = value;
		}
	}
	/// <summary>
	/// Sets the singleton, then hides everything. Confirm windows are centred but scaled to zero,
	/// so a later DOScale to 1 pops them open. Both shop panels are lifted by TopOfScreen, and
	/// every menu moves to a fixed anchor with alpha 0. Boost buttons already owned are then
	/// disabled: the EXP flag is per character slot and the ad flag is global.
	/// </summary>
	void Start(){
		_instance = this;

		TopOfScreen = GetComponent<RectTransform> ().rect.height;
		BuyConfirmHolder.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		BuyConfirmHolder.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);

		BuyPotionConfirm.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		BuyPotionConfirm.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
		shopUI.anchoredPosition = new Vector2 (0, TopOfScreen);
		potionShopUI.anchoredPosition = new Vector2 (0, TopOfScreen);

		foreach (GameObject i in Menus) {
			i.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (94f, -75f);
			i.GetComponent<CanvasGroup> ().alpha = 0;
		}

		// The key embeds the slot, so slot 2 reads "CHARACTER2_EXPBoost"; a value of 1 means the
		// boost is owned.
		if (PlayerPrefs.GetInt ("CHARACTER" + GameSettings._CurrentCharacterSlot + "_EXPBoost", 0) == 1)
			EXPBOOST_BTN.GetComponent<Button> ().interactable = false;
		if (PlayerPrefs.GetInt ("CHARACTER_RemoveAds", 0) == 1)
			REMOVEADS_BTN.GetComponent<Button> ().interactable = false;

	}
	/// <summary>
	/// Requests the store product matching the current character slot 1, 2 or 3; any other slot
	/// value requests nothing.
	/// </summary>
	public void BuyEXPBoost(){
		if(GameSettings._CurrentCharacterSlot == 1)
			InAppPurchases.buyItem ("com.valmeria.hcbooster_char1");
		else if(GameSettings._CurrentCharacterSlot == 2)
			InAppPurchases.buyItem ("com.valmeria.hcbooster_char2");
		else if(GameSettings._CurrentCharacterSlot == 3)
			InAppPurchases.buyItem ("com.valmeria.hcbooster_char3");
	}
	public void RemoveAdsBuy(){
		InAppPurchases.buyItem ("com.valmeria.removeads");
	}
	/// <summary>
	/// Stores the ad-removal flag under the key Start checks, disables the button, shows a message
	/// and starts the delayed gem bonus.
	/// </summary>
	public void RemovedAds(){
		PlayerPrefsElite.SetInt ("CHARACTER_RemoveAds", 1);
		REMOVEADS_BTN.GetComponent<Button> ().interactable = false;
		MSGSystem._instance.DisplayMSG("Removed the Adverts!", 3, Color.green);
		StartCoroutine (RecievedBonusGems ());


	}
	/// <summary>
	/// Per-slot counterpart of RemovedAds for the EXP booster. The flag key embeds the current
	/// slot, so other characters keep their button.
	/// </summary>
	public void BoughtEXPBoosterPack(){
		PlayerPrefsElite.SetInt ("CHARACTER" + GameSettings._CurrentCharacterSlot + "_EXPBoost", 1);
		EXPBOOST_BTN.GetComponent<Button> ().interactable = false;
		MSGSystem._instance.DisplayMSG("Bonus EXP 10% Activated for this Character!", 3, Color.green);
		BoughtEXPBoosterPackFirstTime ();
	}
	public void BoughtEXPBoosterPackFirstTime(){
		StartCoroutine (RecievedBonusGems ());
	}
	/// <summary>
	/// Waits three seconds after the purchase message, then adds 20 gems and refreshes the
	/// equipment shop's gem counter. The potion panel's gem counter is not refreshed here.
	/// </summary>
	IEnumerator RecievedBonusGems(){
		yield return new WaitForSeconds (3f);
		MSGSystem._instance.DisplayMSG ("Thank you for purchase here are 20 FREE Gems!", 3, Color.green);
		PlayerManager._Player.GetComponent<InventorySystem> ().AddGems (20);
		UpdateGemsText ();
	}
	/// <summary>
	/// Kills any running text tween first so a new scramble does not overlap an old one. The "#,#"
	/// format groups thousands with commas under the invariant culture, so 1234567 becomes
	/// "1,234,567". It formats 0 as an empty string, which is why zero is written as "0" directly.
	/// </summary>
	public void UpdateGoldText(){
		TotalGoldText.DOKill ();
		int current = PlayerManager._Player.GetComponent<InventorySystem> ().GetGold();
		if (current != 0) {
			// DOText reveals the new value over 0.5 s, filling characters not yet revealed with
			// random digits from the custom set.
			TotalGoldText.DOText (current.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture), 0.5f, true, ScrambleMode.Custom, "123456789");
		} else {
			TotalGoldText.text = "0";
		}
	}
	/// <summary>
	/// Same formatting as UpdateGoldText, but the text is set at once with no tween.
	/// </summary>
	public void UpdateGemsText(){
		int current = PlayerManager._Player.GetComponent<InventorySystem> ().GetGems ();
		if (current != 0) {
			TotalGemsText.text = current.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
		} else {

			TotalGemsText.text = "0";
		}
	}
	public Sprite[] GoldGemSprite;
	public Image[] GoldGemImageList;
	public Image GoldImageBuyWindow;
	/// <summary>
	/// Gold and gem counters of the potion panel, formatted like the equipment shop's and set
	/// without animation.
	/// </summary>
	public void UpdateGoldTextPotion(){
		int current = PlayerManager._Player.GetComponent<InventorySystem> ().GetGold();
		if (current != 0) {
			TotalGoldTextPotion.text = current.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
		} else {
			TotalGoldTextPotion.text = "0";
		}
	}
	public void UpdateGemsTextPotion(){
		int current = PlayerManager._Player.GetComponent<InventorySystem> ().GetGems ();
		if (current != 0) {
			TotalGemsTextPotion.text = current.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
		} else {

			TotalGemsTextPotion.text = "0";
		}
	}
	/// <summary>
	/// Fills the five list rows for gear tab TypeOfGear from the active stock list, at index i +
	/// TypeOfGear*5, so tab 2 shows items 10 to 14. Prices turn red when the player cannot afford
	/// them, and level text turns red when it is above the character level. The loop stops at the
	/// first entry without EquipmentStats; later rows keep their old content and
	/// currentTabArmorGoldShop stays unchanged.
	/// </summary>
	private void UpdateIconList(int TypeOfGear){
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();

		for (int i = 0; i < 5; i++) {
			if (ListOfInventoryToBuy[TypeOfShop][i + TypeOfGear * 5].GetComponent<EquipmentStats>() == null)
				return;
			EquipmentStats ES = ListOfInventoryToBuy[TypeOfShop][i + TypeOfGear * 5].GetComponent<EquipmentStats> ();

			ArmoryShop_IconListWhileChoosing [i].sprite = ES.IconUISprite;
			if (TypeOfShop == 0) {
				CostOfItems[i].text = ES.GetGoldValue().ToString();
				// The gold shop shows affordable prices in white; the gem branch below uses green
				// instead.
				CostOfItems [i].color = ES.GetGoldValue () <= Inv.GetGold () ? Color.white : Color.red;
			} else {
				CostOfItems[i].text = ES.GetGemValue().ToString();
				CostOfItems [i].color = ES.GetGemValue () <= Inv.GetGems () ? Color.green : Color.red;
			}
			// The currency icon follows TypeOfShop, so GoldGemSprite must hold the gold sprite at
			// index 0 and the gem sprite at index 1.
			GoldGemImageList[i].sprite = GoldGemSprite [TypeOfShop];

			ListOfUniqueBox [i].color = col [((int)ES.currentTypeOfEquipment)];
			GlowImage [i].color = colGlow [((int)ES.currentTypeOfEquipment)];

			// Only legendary items pulse. StopPulse runs for every other item because the same
			// rows are reused across tabs and shops.
			if (ES.currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary) {
				ListOfUniqueBox [i].GetComponent<pulsetween> ().StartPulse ();
			} else {
				ListOfUniqueBox [i].GetComponent<pulsetween> ().StopPulse ();
			}

			NamesEquipmentList [i].text = ES.Name;
			NamesEquipmentList [i].color = ColorText [((int)ES.currentTypeOfEquipment)];

			TextsLevelEquipmentList [i].text = "LVL " + ES.RequiredLevel.ToString ();
			if (ES.RequiredLevel <= PlayerManager._Player.GetComponent<CharacterStats> ().Level) {
				TextsLevelEquipmentList [i].color = Color.white;
			} else {
				TextsLevelEquipmentList [i].color = Color.red;
			}
			// Shows only the first three letters of the class enum's name.
			ClassEquipmentList [i].text = ES.RequiredCharacterClass.ToString().Substring(0, 3);
				
		}
		currentTabArmorGoldShop = TypeOfGear;
	}
	/// <summary>
	/// Opens (true) or closes (false) the equipment shop, with the background blocking raycasts
	/// only while open. Opening picks a difficulty folder from GameSettings: 0-3 map to Normal,
	/// Hard, VeryHard and Insane, and any other value stays Normal. It then loads the gold and gem
	/// stock prefabs for the character class, so difficulty 1 reads "ShopInventoryList/Hard/" plus
	/// the class name plus "Inv".
	/// </summary>
	public void OpenCloseShop(bool b){
		shopUI.transform.DOKill ();
		bgCanvasGroup.blocksRaycasts = b;
		if (b == true) {
			CharacterStats Stats = PlayerManager._Player.GetComponent<CharacterStats> ();
			int _currentDifficulty = GameSettings._CurrentDifficultyUnlocked;
			string diffinput = "Normal";

			switch (_currentDifficulty) {
			case 0:
				diffinput = "Normal";
				break;
			case 1:
				diffinput = "Hard";
				break;
			case 2:
				diffinput = "VeryHard";
				break;
			case 3:
				diffinput = "Insane";
				break;
			}

			ListOfInventoryToBuy[0] = ((GameObject)Resources.Load ("ShopInventoryList/" + diffinput + "/" + Stats.characterClass.ToString () + "Inv")).GetComponent<InventoryList>().ListOfAllEquipableItems;
			ListOfInventoryToBuy[1] = ((GameObject)Resources.Load ("ShopInventoryListGem/" + diffinput + "/" + Stats.characterClass.ToString () + "Inv")).GetComponent<InventoryList>().ListOfAllEquipableItems;

			UpdateGoldText ();
			UpdateGemsText ();
			UpdateIconList (currentTabArmorGoldShop);
			bgCanvasGroup.DOFade (1, 0.5f);
			shopUI.DOAnchorPos (new Vector2 (0, 0), 0.5f).SetEase (Ease.OutBounce);
			// Start left every menu at alpha 0, so the first page is made visible here without
			// going through changePage.
			Menus [0].GetComponent<CanvasGroup> ().alpha = 1;
		} else {
			bgCanvasGroup.DOFade (0, 0.5f);
			// Resetting to page 0 once the slide-out finishes means the next opening starts on the
			// gold shop, and the reset happens while the panel is out of view.
			shopUI.DOAnchorPos (new Vector2 (0, TopOfScreen), 0.5f).SetEase (Ease.OutQuint).OnComplete (() => {
				changePage(0);
			});
		}
	}
	/// <summary>
	/// Potion counterpart of OpenCloseShop. On opening it writes all six prices and "owned/limit"
	/// counts, using health for rows 0-2 and mana for rows 3-5 via index i-3. It then slides the
	/// panel to y 25, and closing lifts it back by TopOfScreen.
	/// </summary>
	public void OpenClosePotionShop(bool b){
		CharacterHUD HUDCurrent = CharacterHUD.instance;
		potionShopUI.transform.DOKill ();
		bgCanvasGroup.blocksRaycasts = b;
		if (b == true) {
			for (int i = 0; i < 6; i++) {
				PotionsPricesList [i].text = PotionPrices [i].ToString ();
				if (i < 3) {
					PotionsAmount [i].text = HUDCurrent.GetAmoutOfHealthPotions (i).ToString () + "/" + HUDCurrent.HealthPotionCountLimit [i].ToString ();
				} else {
					PotionsAmount [i].text = HUDCurrent.GetAmoutOfManaPotions (i - 3).ToString () + "/" + HUDCurrent.ManaPotionCountLimit [i - 3].ToString ();
				}
			}

			UpdateGoldTextPotion ();
			UpdateGemsTextPotion ();
			bgCanvasGroup.DOFade (1, 0.5f);
			potionShopUI.DOAnchorPos (new Vector2 (0, 25), 0.5f).SetEase (Ease.OutBounce);
		} else {
			bgCanvasGroup.DOFade (0, 0.5f);
			potionShopUI.DOAnchorPos (new Vector2 (0, TopOfScreen), 0.5f).SetEase (Ease.OutQuint);
		}
	}
	/// <summary>
	/// Resets every tab button and fades every menu out, then highlights tab `page` and fades its
	/// menu in. The chosen menu becomes interactable only when its fade completes, so clicks cannot
	/// land mid-transition. Page 0 selects the gold stock and page 2 the gem stock, both redrawn on
	/// the current gear tab; page 1 selects bag 0 of the sell grid.
	/// </summary>
	public void changePage(int page){

		foreach (Transform i in pagebuttons) {
			i.SetSiblingIndex(0);
			i.transform.DOScale(new Vector3(1f,1f,1f), 0.5f);
			i.GetChild(0).GetComponent<Text>().DOColor(new Color(0.44f,0.379f,0.379f), 0.5f);
			i.GetChild(0).gameObject.GetComponent<pulsetween> ().StopPulse ();
		}

		foreach (GameObject i in Menus) {
			i.GetComponent <CanvasGroup>().interactable = false;
			i.GetComponent <CanvasGroup>().blocksRaycasts = false;
			i.GetComponent <CanvasGroup> ().DOFade (0f, 0.3f);
		}

		// Sibling index 3 draws the chosen button after the ones just reset to index 0, so it
		// overlaps its neighbours while enlarged.
		pagebuttons [page].SetSiblingIndex(3);
		pagebuttons [page].GetChild(0).transform.localScale = new Vector3(1.2f,1.2f,1f);
		pagebuttons [page].transform.DOScale(new Vector3(1.1f,1.2f,1f), 0.5f);
		pagebuttons [page].GetChild(0).GetComponent<Text>().DOColor(new Color(1f,1f,1f), 0.5f);
		pagebuttons [page].GetChild(0).gameObject.GetComponent<pulsetween> ().StartPulse ();
		Menus [page].GetComponent <CanvasGroup> ().DOFade (1, 0.3f).OnComplete(()=>{
			Menus [page].GetComponent <CanvasGroup>().interactable = true;
			Menus [page].GetComponent <CanvasGroup>().blocksRaycasts = true;
		});

		switch (page) {
		case 0:
			TypeOfShop = 0;
			UpdateIconList (currentTabArmorGoldShop);
			break;
		case 1:
			ChangeBag(0);
			break;
		case 2:
			TypeOfShop = 1;
			UpdateIconList (currentTabArmorGoldShop);
			break;
		}
	}
	/// <summary>
	/// ID is a slot 0-9 within the current bag, and the inventory index is ID + bag*10, so slot 3
	/// of bag 1 is index 13. An empty slot returns before anything opens. Otherwise the item and
	/// its index are saved for SellItem and the dialog pops in over a fade at 0.9 alpha.
	/// </summary>
	public void SellConfirmShow(int ID){
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();
		List<GameObject> currentInv = Inv.GetInventoryList ();
		if (ID + (currentlyBagSelected * 10) >= currentInv.Count)
			return;

		EquipmentStats ES = currentInv [ID + (currentlyBagSelected * 10)].GetComponent<EquipmentStats>();
		CurrentlySellConfirmObject = currentInv [ID + (currentlyBagSelected * 10)];
		CurrentlySellConfirmSlot = ID + (currentlyBagSelected * 10);

		SellConfirmHolder.transform.DOKill();
		SellFade.DOFade(0.9f, 0.5f);
		// The fade's CanvasGroup catches input so the grid behind the dialog cannot be clicked
		// while it is open.
		SellFade.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		SellFade.GetComponent<CanvasGroup> ().interactable = true;
		SellConfirmHolder.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBounce);

		//UI here
		SellConfirmGlowImage.color = colGlow [((int)ES.currentTypeOfEquipment)];
		SellConfirmUniqueBoxImage.color = col [((int)ES.currentTypeOfEquipment)];

		if (ES.currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary) {
			SellConfirmUniqueBoxImage.GetComponent<pulsetween> ().StartPulse ();
		} else {
			SellConfirmUniqueBoxImage.GetComponent<pulsetween> ().StopPulse ();
		}

		SellConfirmIconImage.sprite = ES.IconUISprite;
		SellConfimNameText.text = ES.Name;
		SellConfimNameText.color = ColorText [((int)ES.currentTypeOfEquipment)];
		CharacterStats charS = PlayerManager._Player.GetComponent<CharacterStats> ();
		SellConfirmLevelReqText.text = "LVL " + ES.RequiredLevel.ToString ();
		SellConfirmLevelReqText.color = ES.RequiredLevel > charS.Level ? Color.red : Color.white;

		SellConfirmClassReqText.text = ES.RequiredCharacterClass.ToString().Substring(0, 3);
		SellConfirmClassReqText.color = ES.RequiredCharacterClass != charS.characterClass ? Color.red : Color.white;
		// Five stat rows. Row 0 is damage or defence, and rows 1-4 take up to four positive
		// values: additional attributes first, then additional stats. Rows not reached stay empty
		// from this clearing.
		for (int i = 0; i < 5; i++) {
			SellConfirmListOfStatNames [i].text = String.Empty;
			SellConfirmListOfStatValues [i].text = String.Empty;
		}
		int statCounter = 1;
		// Items with neither WeaponStats nor ArmorStats2 leave row 0 blank.
		if (currentInv[ID + (currentlyBagSelected * 10)].GetComponent<WeaponStats> ()) {
			SellConfirmListOfStatNames [0].text = "Damage";
			WeaponStats weaponS = currentInv[ID + (currentlyBagSelected * 10)].GetComponent<WeaponStats> ();
			SellConfirmListOfStatValues [0].text = weaponS.Min_DMG + "-" + weaponS.Max_DMG;
		} else if (currentInv[ID + (currentlyBagSelected * 10)].GetComponent<ArmorStats2> ()) {
			SellConfirmListOfStatNames [0].text = "Defence";
			ArmorStats2 armorS = currentInv[ID + (currentlyBagSelected * 10)].GetComponent<ArmorStats2> ();
			SellConfirmListOfStatValues [0].text = armorS.DEF.ToString ();
		}
		ES.DictionarySetUp ();
		foreach (KeyValuePair<string, int> item in ES.AdditionalAttributes) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				SellConfirmListOfStatNames [statCounter].text = item.Key;
				SellConfirmListOfStatValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}
		foreach (KeyValuePair<string, int> item in ES.AdditionalStats) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				SellConfirmListOfStatNames [statCounter].text = item.Key;
				SellConfirmListOfStatValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}
		// Uses GetGoldValueSell, the same figure the sell grid shows and SellItem later pays out.
		SellConfirmGoldText.text = ES.GetGoldValueSell ().ToString ();
	}
	/// <summary>
	/// Reverses SellConfirmShow in 0.3 s. Input blocking on the fade is released at once, not after
	/// the fade finishes.
	/// </summary>
	public void SellConfirmClose(){

		SellConfirmHolder.transform.DOKill();
		SellFade.DOFade(0f, 0.3f);
		SellFade.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		SellFade.GetComponent<CanvasGroup> ().interactable = false;
		SellConfirmHolder.transform.DOScale(new Vector3(0f,0f,0f), 0.3f);
	}
	/////////////////////
	public void BuyGemConfirmShow(){
		BuyGemConfirmHolder.transform.DOKill();
		BuyGemFade.DOFade(0.9f, 0.5f);
		BuyGemFade.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		BuyGemFade.GetComponent<CanvasGroup> ().interactable = true;
		BuyGemConfirmHolder.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBounce);

	}
	public void BuyGemConfirmClose(){
		BuyGemConfirmHolder.transform.DOKill();
		BuyGemFade.DOFade(0f, 0.3f);
		BuyGemFade.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		BuyGemFade.GetComponent<CanvasGroup> ().interactable = false;
		BuyGemConfirmHolder.transform.DOScale(new Vector3(0f,0f,0f), 0.3f);

	}
	/// <summary>
	/// Takes the shop item at ID + currentTabArmorGoldShop*5 in the active stock and records it for
	/// BuyItem. It finds what the player has equipped in the same slot by indexing
	/// CurrentlyEquipedList with the item's equipmentType. The dialog then fills a current column
	/// and a new column side by side.
	/// </summary>
	public void BuyConfirmShow(int ID){
		BuyConfirmHolder.transform.DOKill();
		BuyFade.DOFade(0.9f, 0.5f);
		BuyFade.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		BuyFade.GetComponent<CanvasGroup> ().interactable = true;
		BuyConfirmHolder.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBounce);

		//UI HERE
		EquipmentStats ES = ListOfInventoryToBuy[TypeOfShop][ID + currentTabArmorGoldShop * 5].GetComponent<EquipmentStats> ();
		CurrentEquipObjSelectedToBuy = ListOfInventoryToBuy[TypeOfShop][ID + currentTabArmorGoldShop * 5];
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();
		EquipmentStats CurrentEquipmentSlot = Inv.CurrentlyEquipedList [((int)ES.equipmentType)].GetComponent<EquipmentStats>();
		// An equipped entry named "MISSING" counts as an empty slot: its icon is hidden and
		// "Empty" shows in red, but the rarity colours still come from that entry.
		if (CurrentEquipmentSlot.Name != "MISSING") {
			CurrentBuyGoldArmorImage.sprite = CurrentEquipmentSlot.IconUISprite;
			CurrentBuyGoldArmorNameText.text = CurrentEquipmentSlot.Name;
			CurrentBuyGoldArmorLevelText.text = "LVL " + CurrentEquipmentSlot.RequiredLevel.ToString();
			CurrentBuyGoldArmorClassText.text = CurrentEquipmentSlot.RequiredCharacterClass.ToString().Substring(0, 3);

			CurrentBuyGoldArmorImage.color = new Color (1f, 1f, 1f, 1f);
			CurrentBuyGoldArmorNameText.color = ColorText[((int)CurrentEquipmentSlot.currentTypeOfEquipment)];
			CurrentBuyGoldArmorUniqueBox.color = col [((int)CurrentEquipmentSlot.currentTypeOfEquipment)];
			CurrentBuyGoldArmorUniqueGlow.color = colGlow [((int)CurrentEquipmentSlot.currentTypeOfEquipment)];

		} else {
			CurrentBuyGoldArmorImage.color = new Color (1f, 1f, 1f, 0f);
			CurrentBuyGoldArmorNameText.text = "Empty";
			CurrentBuyGoldArmorNameText.color = Color.red;
			CurrentBuyGoldArmorLevelText.text = string.Empty;
			CurrentBuyGoldArmorClassText.text = string.Empty;

			CurrentBuyGoldArmorUniqueBox.color = col [((int)CurrentEquipmentSlot.currentTypeOfEquipment)];
			CurrentBuyGoldArmorUniqueGlow.color = colGlow [((int)CurrentEquipmentSlot.currentTypeOfEquipment)];
		}

		// The current column's pulse follows the equipped entry's rarity, the placeholder case
		// included.
		if (CurrentEquipmentSlot.currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary) {
			CurrentBuyGoldArmorUniqueBox.GetComponent<pulsetween> ().StartPulse ();
		} else {
			CurrentBuyGoldArmorUniqueBox.GetComponent<pulsetween> ().StopPulse ();
		}

		NewBuyGoldArmorImage.sprite = ES.IconUISprite;
		NewBuyGoldArmorNameText.text = ES.Name;
		NewBuyGoldArmorLevelText.text = "LVL " + ES.RequiredLevel.ToString();
		NewBuyGoldArmorClassText.text = ES.RequiredCharacterClass.ToString().Substring(0, 3);
		NewBuyGoldArmorNameText.color = ColorText[((int)ES.currentTypeOfEquipment)];
		NewBuyGoldArmorUniqueBox.color = col [((int)ES.currentTypeOfEquipment)];
		NewBuyGoldArmorUniqueGlow.color = colGlow [((int)ES.currentTypeOfEquipment)];

		GoldImageBuyWindow.sprite = GoldGemSprite [TypeOfShop];
		// Gold prices show in yellow and gem prices in green, both grouped with commas.
		if (TypeOfShop == 0) {
			NewBuyGoldArmorPrice.color = Color.yellow;
			NewBuyGoldArmorPrice.text = ES.GetGoldValue ().ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
		} else {
			NewBuyGoldArmorPrice.color = Color.green;
			NewBuyGoldArmorPrice.text = ES.GetGemValue ().ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
		}

		if (ES.currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary) {
			NewBuyGoldArmorUniqueBox.GetComponent<pulsetween> ().StartPulse ();
		} else {
			NewBuyGoldArmorUniqueBox.GetComponent<pulsetween> ().StopPulse ();
		}

		// The level turns red when the character is too low to equip the item.
		if (ES.RequiredLevel <= PlayerManager._Player.GetComponent<CharacterStats> ().Level) {
			NewBuyGoldArmorLevelText.color = Color.white;
		} else {
			NewBuyGoldArmorLevelText.color = Color.red;
		}

		for (int i = 0; i < 5; i++) {
			CurrentListOfStatNames [i].text = String.Empty;
			CurrentListOfStatsValues [i].text = String.Empty;
			NewListOfStatNames [i].text = String.Empty;
			NewListOfStatsValues [i].text = String.Empty;
		}
		// Row 0's kind follows the equipped item's components. If it has WeaponStats, both columns
		// show damage; if it has ArmorStats2, both show defence, reading the shop item through
		// that same component type.
		int statCounter = 1;
		if (Inv.CurrentlyEquipedList[((int)ES.equipmentType)].GetComponent<WeaponStats> ()) {
			CurrentListOfStatNames [0].text = "Damage";
			CurrentListOfStatsValues[0].text = Inv.CurrentlyEquipedList[((int)ES.equipmentType)].GetComponent<WeaponStats> ().Min_DMG + "-" + Inv.CurrentlyEquipedList[((int)ES.equipmentType)].GetComponent<WeaponStats> ().Max_DMG;
			NewListOfStatNames [0].text = "Damage";
			WeaponStats WS2 = ListOfInventoryToBuy [TypeOfShop] [ID + currentTabArmorGoldShop * 5].GetComponent<WeaponStats> ();
			NewListOfStatsValues[0].text = WS2.Min_DMG + "-" + WS2.Max_DMG;
		} else if (Inv.CurrentlyEquipedList[((int)ES.equipmentType)].GetComponent<ArmorStats2> ()) {
			CurrentListOfStatNames [0].text = "Defence";
			CurrentListOfStatsValues[0].text = Inv.CurrentlyEquipedList[((int)ES.equipmentType)].GetComponent<ArmorStats2> ().DEF.ToString ();
			NewListOfStatNames [0].text = "Defence";
			NewListOfStatsValues[0].text = ListOfInventoryToBuy [TypeOfShop] [ID + currentTabArmorGoldShop * 5].GetComponent<ArmorStats2>().DEF.ToString();
		}

		CurrentEquipmentSlot.DictionarySetUp ();
		foreach (KeyValuePair<string, int> item in CurrentEquipmentSlot.AdditionalAttributes) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				CurrentListOfStatNames [statCounter].text = item.Key;
				CurrentListOfStatsValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}
		foreach (KeyValuePair<string, int> item in CurrentEquipmentSlot.AdditionalStats) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				CurrentListOfStatNames [statCounter].text = item.Key;
				CurrentListOfStatsValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}

		// The counter restarts so the new item's extras fill rows 1-4 of its own column
		// independently of the current column.
		statCounter = 1;
		ES.DictionarySetUp ();
		foreach (KeyValuePair<string, int> item in ES.AdditionalAttributes) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				NewListOfStatNames [statCounter].text = item.Key;
				NewListOfStatsValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}
		foreach (KeyValuePair<string, int> item in ES.AdditionalStats) {
			if (statCounter > 4)
				break;
			if (item.Value > 0) {
				NewListOfStatNames [statCounter].text = item.Key;
				NewListOfStatsValues [statCounter].text = item.Value.ToString ();
				statCounter++;
			}
		}

	}
	/// <summary>
	/// Records ID for BuyPotion and opens the potion dialog over BuyFade, which the equipment buy
	/// dialog also uses. IDs 3-5 check mana index ID-3, so ID 4 checks mana index 1. The buy button
	/// is hidden while the count is at or above its limit.
	/// </summary>
	public void BuyPotionConfirmShow(int ID){
		CharacterHUD HUD = CharacterHUD.instance;

		ViewingCurrentPotionID = ID;

		BuyPotionConfirm.transform.DOKill();
		BuyFade.DOFade(0.9f, 0.5f);
		BuyFade.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		BuyFade.GetComponent<CanvasGroup> ().interactable = true;
		BuyPotionConfirm.transform.DOScale(new Vector3(1f,1f,1f), 0.5f).SetEase(Ease.OutBounce);

		CurerntPotionSelectedImage.sprite = PotionList [ID];
		CurerntPotionSelectedDescription.text = PotionDescriptionList [ID];
		CurrentPotionPrice.text = PotionPrices [ID].ToString ();

		if (ID >= 3) {
			if (HUD.GetAmoutOfManaPotions (ID - 3) >= HUD.ManaPotionCountLimit [ID - 3]) {
				BuyPotionButton.SetActive (false);
			} else {
				BuyPotionButton.SetActive (true);
			}
			CurrentPotionAmount.text = HUD.GetAmoutOfManaPotions (ID - 3).ToString () + "/" + HUD.ManaPotionCountLimit [ID - 3].ToString ();
		} else {
			if (HUD.GetAmoutOfHealthPotions (ID) >= HUD.HealthPotionCountLimit [ID]) {
				BuyPotionButton.SetActive (false);
			} else {
				BuyPotionButton.SetActive (true);
			}
			CurrentPotionAmount.text = HUD.GetAmoutOfHealthPotions (ID).ToString () + "/" + HUD.HealthPotionCountLimit [ID].ToString ();
		}

		CurrentPotionName.text = PotionTitleList[ID];
	}
	/// <summary>
	/// Plays the potion dialog's open or close animation without refreshing its contents, so the
	/// fields keep what the last BuyPotionConfirmShow wrote.
	/// </summary>
	public void BuyPotionConfirmShowClose(bool open){
		if (open == true) {
			BuyPotionConfirm.transform.DOKill ();
			BuyFade.DOFade (0.9f, 0.5f);
			BuyFade.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			BuyFade.GetComponent<CanvasGroup> ().interactable = true;
			BuyPotionConfirm.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f).SetEase (Ease.OutBounce);
		} else {
			BuyPotionConfirm.transform.DOKill ();
			BuyFade.DOFade (0f, 0.3f);
			BuyFade.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			BuyFade.GetComponent<CanvasGroup> ().interactable = false;
			BuyPotionConfirm.transform.DOScale (new Vector3 (0f, 0f, 0f), 0.3f);
		}
	}
	public void BuyConfirmClose(){

		BuyConfirmHolder.transform.DOKill();
		BuyFade.DOFade(0f, 0.3f);
		BuyFade.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		BuyFade.GetComponent<CanvasGroup> ().interactable = false;
		BuyConfirmHolder.transform.DOScale(new Vector3(0f,0f,0f), 0.3f);
	}
	/// <summary>
	/// Closes the dialog, removes the recorded slot and saves, then redraws the grid. It next pays
	/// out the recorded object's sell value and refreshes the gold counter.
	/// </summary>
	public void SellItem(){
		SellConfirmClose ();
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();
		Inv.RemoveItemAt (CurrentlySellConfirmSlot);
		Inv.SaveInventory ();
		ReupdateInventoryList ();
		Inv.AddGold (CurrentlySellConfirmObject.GetComponent<EquipmentStats> ().GetGoldValueSell ());
		UpdateGoldText ();
	}
	/// <summary>
	/// Buys CurrentEquipObjSelectedToBuy in the currency chosen by TypeOfShop. The balance is
	/// checked first, then inventory space, and only when both pass is the item added and the price
	/// deducted. The list is redrawn afterwards so price colours reflect the new balance.
	/// </summary>
	public void BuyItem(){
		if (TypeOfShop == 0) {
			if (PlayerManager._Player.GetComponent<InventorySystem> ().GetGold () >= CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats> ().GetGoldValue ()) {
				if (PlayerManager._Player.GetComponent<InventorySystem> ().isInventoryFull () == false) {
					PlayerManager._Player.GetComponent<InventorySystem> ().AddItemToInventorySave (CurrentEquipObjSelectedToBuy);
					MSGSystem._instance.DisplayMSG ("Item Bought!", 1.75f, ColorText [((int)CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats>().currentTypeOfEquipment)]);
					PlayerManager._Player.GetComponent<InventorySystem> ().RemoveGold (CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats> ().GetGoldValue ());
					UpdateGoldText ();
					BuyConfirmClose ();
					UpdateIconList (currentTabArmorGoldShop);
				} else {
					MSGSystem._instance.DisplayMSG ("Inventory Full", 1.5f, new Color (1f, 0.2666f, 0.2666f));
				}
			} else {
				MSGSystem._instance.DisplayMSG ("Not Enough Gold!", 1.5f, new Color (1f, 0.2666f, 0.2666f));
			}
		} else {
			//Buying in GEM shop
			if (PlayerManager._Player.GetComponent<InventorySystem> ().GetGems () >= CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats> ().GetGemValue ()) {
				if (PlayerManager._Player.GetComponent<InventorySystem> ().isInventoryFull () == false) {
					PlayerManager._Player.GetComponent<InventorySystem> ().AddItemToInventorySave (CurrentEquipObjSelectedToBuy);
					MSGSystem._instance.DisplayMSG ("Item Bought!", 1.75f, ColorText [((int)CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats>().currentTypeOfEquipment)]);
					PlayerManager._Player.GetComponent<InventorySystem> ().RemoveGems (CurrentEquipObjSelectedToBuy.GetComponent<EquipmentStats> ().GetGemValue ());
					UpdateGemsText ();
					BuyConfirmClose ();
					UpdateIconList (currentTabArmorGoldShop);

				} else {
					MSGSystem._instance.DisplayMSG ("Inventory Full", 1.5f, new Color (1f, 0.2666f, 0.2666f));
				}
			} else {
				// On a gem shortfall the message shows in green and the gem purchase screen opens,
				// instead of the purchase being only refused.
				MSGSystem._instance.DisplayMSG ("Not Enough Gems! Please buy gems.", 4, Color.green);
				IAPUI._instance.OpenBuyGems ();
			}
		}
	}
	/// <summary>
	/// Buys one potion of the ID recorded in ViewingCurrentPotionID, paying in gold. Gold is
	/// checked before the potion limit. The HUD call takes a type (0 health, 1 mana) and an index
	/// within that type, so ID 5 becomes (1, 2) and ID 1 becomes (0, 1). After the purchase, the
	/// dialog's count and all six shop rows are rewritten.
	/// </summary>
	public void BuyPotion(){
		CharacterHUD HUD = CharacterHUD.instance;
		InventorySystem Inv = (PlayerManager._Player.GetComponent<InventorySystem> ());

		if (Inv.GetGold () < PotionPrices [ViewingCurrentPotionID]) {
			MSGSystem._instance.DisplayMSG ("Not enough gold!", 2, new Color (1f, 0.2666f, 0.2666f));
			return;
		}
		if (ViewingCurrentPotionID >= 3) {
			if (HUD.GetAmoutOfManaPotions (ViewingCurrentPotionID - 3) >= HUD.ManaPotionCountLimit [ViewingCurrentPotionID - 3]) {
				MSGSystem._instance.DisplayMSG ("Potions Full!", 2.5f, col[1]);
				return;
			}
		} else {
			CurrentPotionAmount.text = HUD.GetAmoutOfHealthPotions (ViewingCurrentPotionID).ToString () + "/" + HUD.HealthPotionCountLimit [ViewingCurrentPotionID].ToString ();
			if (HUD.GetAmoutOfHealthPotions (ViewingCurrentPotionID) >= HUD.HealthPotionCountLimit [ViewingCurrentPotionID]) {
				MSGSystem._instance.DisplayMSG ("Potions Full!", 2.5f, col[1]);
				return;
			}
		}
		HUD.AddPotionToInventory (ViewingCurrentPotionID < 3 ? 0 : 1, ViewingCurrentPotionID < 3 ? ViewingCurrentPotionID : ViewingCurrentPotionID - 3);
		Inv.RemoveGold (PotionPrices [ViewingCurrentPotionID]);
		UpdateGoldTextPotion ();
		MSGSystem._instance.DisplayMSG ("Potion Bought!", 1f, col[1]);
		// One-shot pulses on the price and the button mark a successful purchase.
		MoneyCostPotionObj.GetComponent<pulsetween> ().StartPulseOnce ();
		BuyPotionButton.GetComponent<pulsetween> ().StartPulseOnce ();
		if (ViewingCurrentPotionID >= 3) {
			CurrentPotionAmount.text = HUD.GetAmoutOfManaPotions (ViewingCurrentPotionID - 3).ToString () + "/" + HUD.ManaPotionCountLimit [ViewingCurrentPotionID - 3].ToString ();
		} else {
			CurrentPotionAmount.text = HUD.GetAmoutOfHealthPotions (ViewingCurrentPotionID).ToString () + "/" + HUD.HealthPotionCountLimit [ViewingCurrentPotionID].ToString ();
		}

		for (int i = 0; i < 6; i++) {
			PotionsPricesList [i].text = PotionPrices [i].ToString ();
			if (i < 3) {
				PotionsAmount [i].text = HUD.GetAmoutOfHealthPotions (i).ToString () + "/" + HUD.HealthPotionCountLimit [i].ToString ();
			} else {
				PotionsAmount [i].text = HUD.GetAmoutOfManaPotions (i - 3).ToString () + "/" + HUD.ManaPotionCountLimit [i - 3].ToString ();
			}
		}
	}
	/// <summary>
	/// Scans every category toggle. Toggles that are on pulse and redraw the gear tab matching
	/// their object name: WeaponBanner 0, OffHandBanner 1, ArmorBanner 2, HelmetBanner 3,
	/// ShoulderBanner 4. Toggles that are off stop pulsing, and a name outside these leaves the
	/// list as it is.
	/// </summary>
	public void CategoryChange(string categoryName){
        foreach (Toggle i in BuyCategories)
        {
            if (i.isOn == true)
            {
				i.gameObject.GetComponentInChildren<pulsetween> ().StartPulse ();
                switch (i.name)
                {
					case "WeaponBanner":
                        UpdateIconList(0);
                        break;
					case "OffHandBanner":
                        UpdateIconList(1);
                        break;
					case "ArmorBanner":
                        UpdateIconList(2);
                        break;
					case "HelmetBanner":
                        UpdateIconList(3);
                        break;
					case "ShoulderBanner":
                        UpdateIconList(4);
                        break;
                }
            }
            else
            {
				i.gameObject.GetComponentInChildren<pulsetween> ().StopPulse ();
            }
        }

    }
	/// <summary>
	/// Snaps the highlight to bag `bag`, killing any tween on it, and redraws the grid. A newly
	/// chosen bag updates currentlyBagSelected first, because UpdateInventoryList reads that field.
	/// </summary>
	public void ChangeBag(int bag){
		bagBG.DOKill ();
		bagBG.anchoredPosition = new Vector2 (bags [bag].anchoredPosition.x, bags [bag].anchoredPosition.y);
		if (currentlyBagSelected != bag) {
			currentlyBagSelected = bag;
			UpdateInventoryList (bag);
		} else {
			ReupdateInventoryList ();
		}
	}
	/// <summary>
	/// Credits the total sell worth of the whole inventory, read before the items are removed. It
	/// then clears the inventory and redraws the current bag, which shows only empty slots. An
	/// empty inventory only shows a message.
	/// </summary>
	public void SellEverythingBTN(){
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();
		if (Inv.GetInventoryList ().Count == 0) {
			MSGSystem._instance.DisplayMSG ("Nothing to sell!", 1.5f, new Color (1f, 0.2666f, 0.2666f));
			return;
		}
		int cost = Inv.GetTotalGearSellWorth ();
		Inv.AddGold (cost);
		Inv.RemoveAllItemsFromInventory ();
		UpdateInventoryList (currentlyBagSelected);
		UpdateGoldText ();
		MSGSystem._instance.DisplayMSG ("Everything sold!", 1.5f, Color.yellow);
	}
	/// <summary>
	/// Redraws the sell grid for the bag already selected.
	/// </summary>
	private void ReupdateInventoryList(){
		UpdateInventoryList (currentlyBagSelected);
	}
	/// <summary>
	/// Refreshes the sell total, then fills the ten sell slots: slot i shows inventory index i +
	/// currentlyBagSelected*10. With 13 items and bag 1, slots 0-2 show items 10-12 and slots 3-9
	/// are blanked.
	/// </summary>
	private void UpdateInventoryList(int bag){
		InventorySystem Inv = PlayerManager._Player.GetComponent<InventorySystem> ();
		List<GameObject> currentInv = Inv.GetInventoryList ();
		SellTotalPrice.DOKill ();
		int totalSell =  Inv.GetTotalGearSellWorth();
		// The total scrambles into place like the gold counter, and zero is written directly.
		if (totalSell != 0) {
			SellTotalPrice.DOText (totalSell.ToString(), 0.5f, true, ScrambleMode.Custom, "123456789");
		} else {
			SellTotalPrice.text = totalSell.ToString();
		}

		for (int i = 0; i < 10; i++) {
			if (i + (currentlyBagSelected * 10) < currentInv.Count) {
				EquipmentStats ES = currentInv [i + (currentlyBagSelected * 10)].GetComponent<EquipmentStats>();
				IconListSellingInventory[i].sprite = ES.IconUISprite;
				IconListSellingInventory[i].color = new Color(1f,1f,1f,1f);
				GlowingListSellingInventory[i].color = colGlow [((int)ES.currentTypeOfEquipment)];
				UniqueBoxListSellingInventory[i].color = col [((int)ES.currentTypeOfEquipment)];
				if (ES.currentTypeOfEquipment == EquipmentStats.TypeOfEquipment.Legendary) {
					UniqueBoxListSellingInventory[i].GetComponent<pulsetween> ().StartPulse ();
				} else {
					UniqueBoxListSellingInventory[i].GetComponent<pulsetween> ().StopPulse ();
				}
				PricingSellingEquipment[i].text = ES.GetGoldValueSell().ToString ();
			}
			else
			{
				// Empty slots are made fully transparent and priced "0" rather than deactivated.
				IconListSellingInventory[i].sprite = null;
				IconListSellingInventory[i].color = new Color(1f,1f,1f,0f);
				GlowingListSellingInventory[i].color = new Color(1f,1f,1f,0f);
				UniqueBoxListSellingInventory[i].color = new Color(1f,1f,1f,0f);
				PricingSellingEquipment[i].text = "0";
			}
		}
	}
}
