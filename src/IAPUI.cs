/*
 * Drives the gem shop panel and the gem-to-gold converter on one CanvasGroup, fading it with
 * DOTween and switching raycasts and interactivity along with it. Start registers the static
 * instance and hides everything. OpenBuyGems and OpenConverter each show one of the two views, and
 * closeIAP, CloseConverter and CONVERT hide the panel again. The converter keeps the chosen amount
 * in the GemValue and CoinValue texts, and CONVERT parses those texts back. Purchases go out
 * through buyGems and come back through PurchaseCompleteGems.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IAPUI : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so _instance stays null until this component's Start has run.
    /// </summary>
    static IAPUI instance;


    public RectTransform[] buttons;
    public Slider convertSlider;
    /// <summary>
    /// Gems credited per pack. PurchaseCompleteGems indexes it with 0 to 5, so it needs six
    /// entries.
    /// </summary>
    public int[] GemsToBuy;
    public Text GemValue;
    public Text CoinValue;
    public RectTransform convertHolder;

    /// <summary>
    /// Gem balance read in OpenConverter and used by UpdateSlider as the slider's upper bound.
    /// </summary>
    int totalGems;
    int CoinsPerGem = 1000; // 1000 gold is one gem


    public static IAPUI _instance
    {
        get { return instance; }
        set { instance = value; }
    }

    void OnEnable()
    {
    }

    void Start()
    {
        _instance = this;

        transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        // Hides the converter and shop buttons by scale and the whole panel by alpha, with
        // raycasts and interaction off so hidden controls take no input.
        convertHolder.localScale = Vector3.zero;
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().interactable = false; ;

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].localScale = Vector3.zero;
        }
    }

    public void UpdateSlider()
    {
        // Caps convertible gems at 150. For example, 40 gems at slider 0.5 gives 20 gems and 20000
        // gold, while 300 gems at 0.5 gives 75 gems and 75000 gold.
        int gemValue = totalGems > 150 ? 150 : totalGems;
        GemValue.text = Mathf.RoundToInt(convertSlider.value * gemValue).ToString();
        // Gold is computed from the displayed gem text rather than the slider float, so both texts
        // agree with what CONVERT parses.
        CoinValue.text = (int.Parse(GemValue.text) * CoinsPerGem).ToString();
    }




    public void OpenBuyGems()
    {
        // The first child's Button is enabled only here; the converter and every close path turn
        // it off.
        transform.GetChild(0).GetComponent<Button>().enabled = true;

        // Starts from alpha 0 with input blocked, and ScaleButtons then fades the panel in and
        // turns input back on.
        FadeIT();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].localScale = Vector3.zero;
        }



        ScaleButtons();
    }

    public void FadeIT()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().interactable = false;
    }


    public void OpenConverter()
    {
        // Must be read before UpdateSlider below, which caps the range with this value.
        totalGems = PlayerManager._Player.GetComponent<InventorySystem>().GetGems();
        transform.GetChild(0).GetComponent<Button>().enabled = false;
        // Killing tweens on the group stops an earlier fade from overriding this one.
        DOTween.Kill(GetComponent<CanvasGroup>());
        GetComponent<CanvasGroup>().DOFade(1, 0.3f);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().interactable = true;
        // Starting at zero means CONVERT on an untouched slider moves nothing and shows the
        // nothing-to-convert message.
        convertSlider.value = 0;
        UpdateSlider();
        convertHolder.localScale = Vector3.one;
    }

    public void CloseConverter()
    {
        transform.GetChild(0).GetComponent<Button>().enabled = false;
        DOTween.Kill(GetComponent<CanvasGroup>());
        GetComponent<CanvasGroup>().DOFade(0, 0.3f);
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().interactable = false;
        // Besides hiding the converter, this fades out the whole panel.
        convertHolder.localScale = Vector3.zero;
    }





    public void ScaleButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Kills running tweens on each button so none leaves it at another scale, and scale is
            // set to one again when the fade completes.
            DOTween.Kill(buttons[i]);
            buttons[i].localScale = Vector3.one;
        }

        GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().interactable = true;

        GetComponent<CanvasGroup>().DOFade(1, 0.3f).OnComplete(() =>
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                DOTween.Kill(buttons[i]);
                buttons[i].localScale = Vector3.one;
            }
        });
    }


    public void closeIAP()
    {
        transform.GetChild(0).GetComponent<Button>().enabled = false;
        DOTween.Kill(GetComponent<CanvasGroup>());
        GetComponent<CanvasGroup>().DOFade(0, 0.3f);
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().interactable = false;

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].localScale = Vector3.zero;
        }

        // CloseConverter restarts the same fade-out and also hides the converter holder.
        CloseConverter();
    }

    public void CONVERT()
    {

        // Amounts come from the texts UpdateSlider wrote. At zero, both calls still run with 0
        // before the message is chosen.
        PlayerManager._Player.GetComponent<InventorySystem>().RemoveGems(int.Parse(GemValue.text));
        PlayerManager._Player.GetComponent<InventorySystem>().AddGold(int.Parse(CoinValue.text));

        if (int.Parse(CoinValue.text) == 0)
        {
            MSGSystem._instance.DisplayMSG("Nothing to Convert!", 3f, Color.red);

        }
        else
            MSGSystem._instance.DisplayMSG("Sucessfully Converted " + CoinValue.text + " Gold!", 3f, Color.yellow);


        // TownUI is null-checked here, but CharacterUI._instance is used without a check and must
        // exist.
        if (TownUI._instance != null)
        {
            TownUI._instance.UpdateGemsText();
            TownUI._instance.UpdateGoldText();     
            TownUI._instance.UpdateGoldTextPotion();
            TownUI._instance.UpdateGemsTextPotion();
        }


        CharacterUI._instance.UpdateGemsText();
        CharacterUI._instance.UpdateGoldText();



        DOTween.Kill(GetComponent<CanvasGroup>());
        GetComponent<CanvasGroup>().DOFade(0, 0.3f);
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        GetComponent<CanvasGroup>().interactable = false;

        CloseConverter();

    }


    public void buyGems(int purchaseID)
    {
        // Indexes 0 to 5 map to the six gem packs in order, the same order UnlockProducts uses for
        // PurchaseCompleteGems. Any other value does nothing.
        switch (purchaseID)
        {
            case 0:
                InAppPurchases.buyItem(InAppPurchases.GemsPack1);
                break;
            case 1:
                InAppPurchases.buyItem(InAppPurchases.GemsPack2);
                break;
            case 2:
                InAppPurchases.buyItem(InAppPurchases.GemsPack3);
                break;
            case 3:
                InAppPurchases.buyItem(InAppPurchases.GemsPack4);
                break;
            case 4:
                InAppPurchases.buyItem(InAppPurchases.GemsPack5);
                break;
            case 5:
                InAppPurchases.buyItem(InAppPurchases.GemsPack6);
                break;
        }

    }

    public void PurchaseCompleteGems(int purchaseID)
    {
        // A purchaseID outside GemsToBuy's range throws here, before any text is refreshed.
        PlayerManager._Player.GetComponent<InventorySystem>().AddGems(GemsToBuy[purchaseID]);
        if (TownUI._instance != null)
        {
            TownUI._instance.UpdateGemsText();
            TownUI._instance.UpdateGemsTextPotion();
        }

        CharacterUI._instance.UpdateGemsText();

        MSGSystem._instance.DisplayMSG("You Have Bought " + GemsToBuy[purchaseID] + " Gems!", 2f, Color.green);

        closeIAP();
    }
}
