/*
 * Shows a yes/no dialog with a message. When Yes is pressed, it calls a named method on a
 * GameObject given by the caller and passes back the caller's integer identifier; No only closes
 * the dialog. One request is stored at a time, so a new CreatePopUp replaces the pending callback.
 * The static instance is set in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class YesNoPopUp : MonoBehaviour 
{
    private static YesNoPopUp instance;
    public static YesNoPopUp _instance
    {
        get { return instance; }
        set { instance = value; }
    }
	// Use this for initialization
	void Start () 
    {
        _instance = this;
	}

    public Text TextMessage;

    string FunctionMessageName = string.Empty;
    GameObject FunctionWhoSentMsgTo;
    int FunctionIdentifier;

    public void CreatePopUp(string text, GameObject WhoSentMsgTo, string MessagName, int identifier)
    {
        TextMessage.text = text;
        FunctionWhoSentMsgTo = WhoSentMsgTo;
        FunctionMessageName = MessagName;
        FunctionIdentifier = identifier;

        //Open Up the Screen
        this.GetComponent<CanvasGroup>().DOKill();
        this.GetComponent<CanvasGroup>().DOFade(1f, 0.35f);
        this.GetComponent<CanvasGroup>().interactable = true;
        this.GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void PressedYes()
    {
        // SendMessage looks up the method by name on the components of the target object and
        // passes FunctionIdentifier as its single argument.
        FunctionWhoSentMsgTo.SendMessage(FunctionMessageName,FunctionIdentifier);
        ClosePopUp();
    }

    public void PressedNO()
    {
        ClosePopUp();
    }

    void ClosePopUp()
    {
        // Killing tweens first stops an unfinished open fade from overriding this fade-out.
        this.GetComponent<CanvasGroup>().DOKill();
        this.GetComponent<CanvasGroup>().DOFade(0f, 0.35f);
        this.GetComponent<CanvasGroup>().interactable = false;
        this.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
}
