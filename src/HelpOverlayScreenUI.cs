/*
 * Shows a full-screen help image by fading a canvas group in or out over half a second, and allows
 * input on it only while it is shown. Start opens help image 3 by itself when the loaded scene
 * index is 4 and the difficulty is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HelpOverlayScreenUI : MonoBehaviour
{
    public CanvasGroup HelpScreenCanvas;
    public Image HelpImage;

    public Sprite[] ImagesForHelpScreen;

    bool toggle = false;
    // Use this for initialization
    void Start()
    {
        if(Application.loadedLevel == 4 && GameSettings._Difficulty == 1)
        {
            ToggleHelpScreen(3);
        }
    }

    public void ToggleHelpScreen(int screenID)
    {
        // Despite its name, this method always shows the overlay, and only TurnOffHelpScreen hides
        // it.
        toggle = true;

        // A negative screenID keeps the current sprite and only shows the overlay.
        if(screenID >= 0)
        {
            HelpImage.sprite = ImagesForHelpScreen[screenID];
        }

        HelpScreenCanvas.DOFade((toggle?1f:0f), 0.5f);
        HelpScreenCanvas.interactable = toggle;
        HelpScreenCanvas.blocksRaycasts = toggle;
    }

    public void TurnOffHelpScreen()
    {
        toggle = false;
        HelpScreenCanvas.DOFade((toggle ? 1f : 0f), 0.5f);
        HelpScreenCanvas.interactable = toggle;
        HelpScreenCanvas.blocksRaycasts = toggle;
    }
}
