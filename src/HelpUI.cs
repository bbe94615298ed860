/*
 * Drives a tabbed help menu that slides down from above the screen. Each category button pairs by
 * index with a canvas-group window. ChangeCategory dims every button and hides every window, then
 * highlights and fades in the chosen pair. OpenCloseOptions slides the panel in or out over a
 * fading backdrop, and closing resets the tabs to category 0 once the slide ends. Start must run
 * first so that TopOfScreen holds the closed position.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HelpUI : MonoBehaviour
{

    public RectTransform optionsMenu;

    public Transform[] CategoryButtons;
    public CanvasGroup[] CategoryWindows;

    public CanvasGroup OptionFade;

    float TopOfScreen;
    // Use this for initialization
    void Start()
    {
        // The panel's own height is the hidden y offset, so the closed menu sits one full height
        // above its open position at anchoredPosition (0,0).
        TopOfScreen = GetComponent<RectTransform>().rect.height;

        optionsMenu.anchoredPosition = new Vector2(0f, TopOfScreen);

        foreach (CanvasGroup window in CategoryWindows)
        {
            window.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
            window.alpha = 0f;
            window.interactable = false;
            window.blocksRaycasts = false;
        }

        foreach (Transform category in CategoryButtons)
        {
            // Every button goes to the front of the sibling list, and then the selected one goes
            // to the end, so the selected one renders on top of the rest.
            category.SetAsFirstSibling();
            category.GetChild(0).GetComponent<Text>().DOColor(new Color(0.44f, 0.379f, 0.379f), 0.5f);
        }

        CategoryButtons[0].SetAsLastSibling();
        CategoryButtons[0].GetChild(0).GetComponent<Text>().DOColor(new Color(1f, 1f, 1f), 0.5f);

        CategoryWindows[0].alpha = 1f;
        CategoryWindows[0].interactable = true;
        CategoryWindows[0].blocksRaycasts = true;
    }

    public void ChangeCategory(int index)
    {
        foreach (CanvasGroup window in CategoryWindows)
        {
            // Killing tweens first stops an earlier fade-in from bringing back a window that is
            // zeroed here.
            window.DOKill();
            window.alpha = 0f;
            window.interactable = false;
            window.blocksRaycasts = false;
        }

        foreach (Transform category in CategoryButtons)
        {
            category.DOKill();
            category.SetAsFirstSibling();
            category.transform.DOScale(Vector3.one, 0.5f);
            category.GetChild(0).GetComponent<Text>().DOColor(new Color(0.44f, 0.379f, 0.379f), 0.5f);
            category.GetChild(0).gameObject.GetComponent<pulsetween>().StopPulse();
        }

        CategoryButtons[index].SetAsLastSibling();
        CategoryButtons[index].GetChild(0).GetComponent<Text>().DOColor(new Color(1f, 1f, 1f), 0.5f);
        CategoryButtons[index].GetChild(0).GetComponent<pulsetween>().StartPulse();

        CategoryWindows[index].DOFade(1f, 0.5f);
        CategoryWindows[index].interactable = true;
        CategoryWindows[index].blocksRaycasts = true;
    }

    public void OpenCloseOptions(bool b)
    {
        optionsMenu.DOKill();
        OptionFade.DOKill();

        if (b)
        {
            optionsMenu.DOAnchorPos(new Vector2(0f, 0f), 0.5f).SetEase(Ease.OutBounce);
            OptionFade.DOFade(1f, 0.3f);

            OptionFade.blocksRaycasts = true;
            OptionFade.interactable = true;
        }
        else
        {
            // The reset to category 0 waits for OnComplete, so the tab switch happens only after
            // the menu is off screen.
            optionsMenu.DOAnchorPos(new Vector2(0f, TopOfScreen), 0.5f).SetEase(Ease.OutQuint).OnComplete(() => ChangeCategory(0));
            OptionFade.DOFade(0f, 0.3f);

            OptionFade.blocksRaycasts = false;
            OptionFade.interactable = false;
        }
    }

    public void OpenURL(string url)
    {
        Application.OpenURL(url);
    }
}
