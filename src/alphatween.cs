/*
 * Pulses a CanvasGroup's alpha toward scale and back in an endless DOTween yoyo loop, started in
 * both Start and OnEnable.
 */
using UnityEngine;
using DG.Tweening;

public class alphatween : MonoBehaviour {
	private CanvasGroup alphaToFade;
	public float time = 0.5f;
	public float scale = 1.2f;
	public bool activeOnStart = true;
	
	// Use this for initialization
	void Start () {
		
		alphaToFade = transform.GetComponent<CanvasGroup>();	
		alphaToFade.DOFade(scale, time).SetLoops(-1, LoopType.Yoyo);

	}
	
	/// <summary>
	/// Kills the loop and eases alpha back to 1 over 0.5 s; OnDisable calls this too.
	/// </summary>
	public void StopPulse(){
		DOTween.Kill(alphaToFade);
		alphaToFade.DOFade(1, 0.5f);
	}
	
	public void StartPulse(){
		DOTween.Kill(alphaToFade);
		alphaToFade.alpha = 1;
		alphaToFade.DOFade(scale, time).SetLoops(-1, LoopType.Yoyo);
	}
	
	void OnEnable(){
		alphaToFade = transform.GetComponent<CanvasGroup>();
		alphaToFade.DOFade(scale, time).SetLoops(-1, LoopType.Yoyo);
	}
	
	void OnDisable(){
		StopPulse();
	}
}
