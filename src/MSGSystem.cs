using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The on-screen message line: a new message replaces the one shown and fades out after its time.
/// </summary>
public class MSGSystem : MonoBehaviour
{
    public static MSGSystem _instance;

    public Text MSGText;

    void Awake()
    {
        _instance = this;
    }

    public void DisplayMSG(string message, float seconds, Color color)
    {
        CancelInvoke("FadeOut");
        MSGText.DOKill();
        MSGText.text = message;
        MSGText.color = color;
        Invoke("FadeOut", seconds);
    }

    void FadeOut()
    {
        Color clear = MSGText.color;
        clear.a = 0f;
        MSGText.DOColor(clear, 0.5f);
    }
}
