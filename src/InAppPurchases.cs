/*
 * Holds the store product identifiers and connects the game to Google in-app billing through
 * Prime31's GoogleIAB. buyItem starts a purchase by identifier. UnlockProducts maps a purchased
 * identifier to the UI singleton that grants it: gem packs go to IAPUI with an index, save slots
 * to MainMenuTalvorix, bag slots to CharacterUI, and boosters and ad removal to TownUI. Each of
 * those singletons must exist when its identifier arrives.
 */
using Prime31;
using System.Collections.Generic;
using UnityEngine;


public class InAppPurchases
{
    //gems
    public const string GemsPack1 = "com.valmeria.hcgem1";
    /// <summary>
    /// With GemsPack1 above, the six gem packs in order correspond to indexes 0 to 5 in
    /// IAPUI.buyGems and GemsToBuy.
    /// </summary>
    public const string GemsPack2 = "com.valmeria.hcgem2";
    public const string GemsPack3 = "com.valmeria.hcgem3";
    public const string GemsPack4 = "com.valmeria.hcgem4";
    public const string GemsPack5 = "com.valmeria.hcgem5";
    public const string GemsPack6 = "com.valmeria.hcgem6";

    //extra save slots
    public const string ExtraSaveSlot1 = "com.valmeria.hcsave1";
    /// <summary>
    /// The two save slot identifiers reach PurchesedSlot as 0 and 1.
    /// </summary>
    public const string ExtraSaveSlot2 = "com.valmeria.hcsave2";

    //extra bag room Char1
    public const string ExtraBagSlot1_Char1 = "com.valmeria.hcbag1_char1";
    /// <summary>
    /// There are three bag identifiers per character group, and all nine end in the same
    /// CharacterUI call.
    /// </summary>
    public const string ExtraBagSlot2_Char1 = "com.valmeria.hcbag2_char1";
    public const string ExtraBagSlot3_Char1 = "com.valmeria.hcbag3_char1";
    //extra bag room Char2
    public const string ExtraBagSlot1_Char2 = "com.valmeria.hcbag1_char2";
    public const string ExtraBagSlot2_Char2 = "com.valmeria.hcbag2_char2";
    public const string ExtraBagSlot3_Char2 = "com.valmeria.hcbag3_char2";
    //extra bag room Char3
    public const string ExtraBagSlot1_Char3 = "com.valmeria.hcbag1_char3";
    public const string ExtraBagSlot2_Char3 = "com.valmeria.hcbag2_char3";
    public const string ExtraBagSlot3_Char3 = "com.valmeria.hcbag3_char3";

    //potion booster
    public const string EXPBooster_Char1 = "com.valmeria.hcbooster_char1";
    /// <summary>
    /// The three booster identifiers likewise end in one shared TownUI call.
    /// </summary>
    public const string EXPBooster_Char2 = "com.valmeria.hcbooster_char2";
    public const string EXPBooster_Char3 = "com.valmeria.hcbooster_char3";

    //removeAds
    public const string RemoveAllAdverts = "com.valmeria.removeads";

    private static Dictionary<string, int> ItemsInLibrary;

    /// <summary>
    /// Lists all 21 identifiers. The nine bag entries are written as literals equal to the
    /// ExtraBagSlot constants, so changing a constant means changing it here too.
    /// </summary>
    public static string[] ListOfAllIDs = new string[]
    {
        //gems
       GemsPack1,GemsPack2,GemsPack3,GemsPack4,GemsPack5,GemsPack6,
       //slots and bags
       ExtraSaveSlot1,ExtraSaveSlot2,
       "com.valmeria.hcbag1_char1","com.valmeria.hcbag2_char1","com.valmeria.hcbag3_char1",
       "com.valmeria.hcbag1_char2","com.valmeria.hcbag2_char2","com.valmeria.hcbag3_char2",
       "com.valmeria.hcbag1_char3","com.valmeria.hcbag2_char3","com.valmeria.hcbag3_char3",
       //booster
       EXPBooster_Char1,EXPBooster_Char2,EXPBooster_Char3,
       //ads
       RemoveAllAdverts
    };


    public static void init()
    {

    }


    public static void buyItem(string productId)
    {
        // Only starts the purchase; nothing is credited here, because crediting is done in
        // UnlockProducts.
        GoogleIAB.purchaseProduct(productId);
    }


    //////////////////////called when item is bought and is process is done///////////////////////
    public static void UnlockProducts(string productIdentifier)
    {
        // Matches the exact identifier, and an identifier with no case is ignored.
        switch (productIdentifier)
        {
            //gems
            case InAppPurchases.GemsPack1:
                // The index passed is the pack's position, which PurchaseCompleteGems uses to read
                // GemsToBuy.
                IAPUI._instance.PurchaseCompleteGems(0);
                break;
            case InAppPurchases.GemsPack2:
                IAPUI._instance.PurchaseCompleteGems(1);
                break;
            case InAppPurchases.GemsPack3:
                IAPUI._instance.PurchaseCompleteGems(2);
                break;
            case InAppPurchases.GemsPack4:
            IAPUI._instance.PurchaseCompleteGems(3);
                break;
            case InAppPurchases.GemsPack5:
                IAPUI._instance.PurchaseCompleteGems(4);
                break;
            case InAppPurchases.GemsPack6:
                IAPUI._instance.PurchaseCompleteGems(5);
                break;

            //extra slots
            case InAppPurchases.ExtraSaveSlot1:
                MainMenuTalvorix._instance.PurchesedSlot(0);
                break;
            case InAppPurchases.ExtraSaveSlot2:
                MainMenuTalvorix._instance.PurchesedSlot(1);
                break;

            //extra item room Char1
            case InAppPurchases.ExtraBagSlot1_Char1:
                // Every bag identifier makes this same argument-free call, so which character's
                // identifier was bought does not reach CharacterUI from here.
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot2_Char1:
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot3_Char1:
                CharacterUI._instance.UnlockABag();
                break;
            //extra item room Char2
            case InAppPurchases.ExtraBagSlot1_Char2:
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot2_Char2:
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot3_Char2:
                CharacterUI._instance.UnlockABag();
                break;
            //extra item room Char3
            case InAppPurchases.ExtraBagSlot1_Char3:
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot2_Char3:
                CharacterUI._instance.UnlockABag();
                break;
            case InAppPurchases.ExtraBagSlot3_Char3:
                CharacterUI._instance.UnlockABag();
                break;
            //potion booster
            case InAppPurchases.EXPBooster_Char1:
                // Like the bags, no character argument is passed, so all three identifiers have
                // the same effect here.
                TownUI._instance.BoughtEXPBoosterPack();
                break;
            case InAppPurchases.EXPBooster_Char2:
                TownUI._instance.BoughtEXPBoosterPack();
                break;
            case InAppPurchases.EXPBooster_Char3:
                TownUI._instance.BoughtEXPBoosterPack();
                break;
            //ads
            case InAppPurchases.RemoveAllAdverts:
                // TownUI._instance is used without a null check, so the ad-removal identifier
                // needs TownUI loaded.
                TownUI._instance.RemovedAds();
                break;
        }


    }

}
