/*
 * Loops an Image's color between its current value and colorChangeTo while the component is
 * enabled, and stops the loop when it is disabled.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class colorTween : MonoBehaviour {
	private UnityEngine.UI.Image StoredImage;
	public float time = 0.5f;
	public Vector4 colorChangeTo;
	[HideInInspector]
	public Color StartColor;
	public bool activeOnStart = true;
	
	// Use this for initialization
	void Start () {
		
		if (activeOnStart){ 
			StoredImage = transform.GetComponent<Image>();

			StartColor = StoredImage.color;
		}
	}
	
	public void StopPulse(){
		DOTween.Kill(StoredImage);
	}
	
	public void StartPulse(){
		// Fetched here as well because OnEnable runs before Start, so StoredImage would not yet be
		// set on the first enable.
		StoredImage = transform.GetComponent<Image>();
		DOTween.Kill(StoredImage);
		StoredImage.DOColor(colorChangeTo, time).SetLoops(-1, LoopType.Yoyo);
	}
	
	void OnEnable(){
		StartPulse();
	}
	
	void OnDisable(){
		StopPulse();
	}
}
