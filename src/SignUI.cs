/*
 * Shows a sign's hint UI while a collider tagged Player is inside this object's trigger and hides
 * it when that collider leaves. Start caches the hint's Text, CanvasGroup and Animator and makes
 * the group non-interactive. DisplaySign rewrites the text each time, switches input blocking and
 * sets the animator's switchOn flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignUI : MonoBehaviour {
	public GameObject hintObject;
	public string singInformation = "Edit this sign info here.";
	
	Text signText;
	CanvasGroup canvasGroup;
	Animator animator;

	// Use this for initialization
	void Start () {
		signText = hintObject.transform.FindChild("HintText").GetComponent<Text>();
		canvasGroup = hintObject.GetComponent<CanvasGroup>();
		animator = hintObject.GetComponent<Animator>();
		SwitchCanvasGroup(false);
	}
	
	void SwitchCanvasGroup(bool toggle) {
		canvasGroup.interactable = toggle;
		canvasGroup.blocksRaycasts = toggle;
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player")
			DisplaySign(true);
		
	}
	
	void OnTriggerExit(Collider col) {
		if (col.tag == "Player")
			DisplaySign(false);
	}
	
	void DisplaySign(bool toggle) {
		signText.text = singInformation;
		SwitchCanvasGroup(toggle);
		animator.SetBool("switchOn", toggle);
	}
}
