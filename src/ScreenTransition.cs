/*
 * Fades a full-screen CanvasGroup in and out, switching direction on each DoScreenTransition call;
 * Start fades it out once.
 */
using DG.Tweening;
using UnityEngine;

public class ScreenTransition : MonoBehaviour
{
    static ScreenTransition instance;
    CanvasGroup canvasGroup;
    bool isTransitioned = true;

    public static ScreenTransition _instance
    {
        get { return instance; }
        set { instance = value; }
    }

    public float DoScreenTransition(float howLongShown = 1)
    {
        DOTween.Kill(canvasGroup);

        canvasGroup.blocksRaycasts = isTransitioned ? false : true;
        // OnComplete reads the flag after it flips, so input stays blocked only while the screen
        // is shown, and a killed fade never runs it.
        canvasGroup.DOFade(isTransitioned ? 0 : 1, howLongShown).OnComplete(() => { canvasGroup.blocksRaycasts = isTransitioned; });
        isTransitioned = isTransitioned ? false : true;
        return howLongShown;
    }

    void Start()
    {
        canvasGroup = transform.GetComponent<CanvasGroup>();
        _instance = this;
        DoScreenTransition();
    }
}
