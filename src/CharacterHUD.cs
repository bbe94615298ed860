using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD on the MenuCanvas: the hero's health, mana, level and experience, the struck
/// enemy's bar, and the potion counts of the current slot. Every character calls the Update*UI
/// methods, so they always show the hero (PlayerManager._Player), and do nothing before it exists.
/// </summary>
public class CharacterHUD : MonoBehaviour
{
    public static CharacterHUD instance;

    // The character canvas CharacterSpawner creates; inside this class the CharacterUI class needs
    // global::.
    [HideInInspector]
    public GameObject CharacterUI;

    public Text HealthText;
    public Image HealthBar;
    public Text ManaText;
    public Image ManaBar;
    public Text LevelText;
    public Text EXPText;
    public Image EXPBar;
    public GameObject EnemyHealthPanel;
    public Text EnemyNameText;
    public Image EnemyHealthBar;

    // Most potions of each tier (0 to 2) the hero may carry.
    public int[] HealthPotionCountLimit = { 10, 5, 3 };
    public int[] ManaPotionCountLimit = { 10, 5, 3 };

    // Set in Awake, because every CharacterStats.Start already calls into the HUD.
    void Awake()
    {
        instance = this;
    }

    CharacterStats HeroStats()
    {
        return PlayerManager._Player ? PlayerManager._Player.GetComponent<CharacterStats>() : null;
    }

    /// <summary>
    /// "value/max" and the fill; a maximum of 0 (stats not computed yet) shows an empty bar.
    /// </summary>
    static void ShowBar(Text text, Image bar, int value, int max)
    {
        text.text = value + "/" + max;
        bar.fillAmount = max > 0 ? (float)value / max : 0f;
    }

    public void UpdateHealthUI()
    {
        CharacterStats hero = HeroStats();
        if (hero)
            ShowBar(HealthText, HealthBar, hero.GetHP(), hero.MaxHP);
    }

    public void UpdateManaUI()
    {
        CharacterStats hero = HeroStats();
        if (hero)
            ShowBar(ManaText, ManaBar, hero.GetMP(), hero.MaxMP);
    }

    public void UpdateLevelUI()
    {
        CharacterStats hero = HeroStats();
        if (hero)
            LevelText.text = hero.Level.ToString();
    }

    public void UpdateEXPUI()
    {
        CharacterStats hero = HeroStats();
        if (hero)
            ShowBar(EXPText, EXPBar, hero.EXP, hero.MaxEXP);
    }

    /// <summary>
    /// Adds the experience with the slot's bonus, levels up as often as it covers (up to the level
    /// cap; LevelUp carries the surplus over), then redraws the bar. CharacterStatus saves EXP.
    /// </summary>
    public void UpdateEXPUI_ADDEXP(int exp)
    {
        CharacterStats hero = HeroStats();
        hero.EXP += (int)(exp * GameSettings._BonusEXP);
        while (hero.EXP >= hero.MaxEXP && hero.Level < GameSettings._LevelCap)
        {
            hero.GetComponent<CharacterStatus>().LevelUp();
        }
        UpdateEXPUI();
    }

    public void UpdateEnemyHealthUI(string enemyName, int hp, int maxHP)
    {
        if (!GameSettings._Options_EnemyHPBarsEnabled)
            return;
        EnemyHealthPanel.SetActive(true);
        EnemyNameText.text = enemyName;
        EnemyHealthBar.fillAmount = maxHP > 0 ? (float)hp / maxHP : 0f;
    }

    // Potions: type 0 is health and 1 mana; each save holds one count per tier.
    static string PotionKey(int type)
    {
        return (type == 0 ? "HealthPotions_Slot" : "ManaPotions_Slot") + GameSettings._CurrentCharacterSlot;
    }

    static int[] LoadPotions(int type)
    {
        int[] potions = PlayerPrefsElite.GetIntArray(PotionKey(type));
        System.Array.Resize(ref potions, 3);
        return potions;
    }

    public int GetAmoutOfHealthPotions(int tier)
    {
        return LoadPotions(0)[tier];
    }

    public int GetAmoutOfManaPotions(int tier)
    {
        return LoadPotions(1)[tier];
    }

    /// <summary>
    /// Adds one potion of the tier and saves; TownUI checks the limit and the gold first.
    /// </summary>
    public void AddPotionToInventory(int type, int tier)
    {
        int[] potions = LoadPotions(type);
        potions[tier]++;
        PlayerPrefsElite.SetIntArray(PotionKey(type), potions);
    }
}
