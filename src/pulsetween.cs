using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pulses the scale between 1 and scale, back and forth.
/// </summary>
public class pulsetween : MonoBehaviour {
	public float time = 0.5f;
	public float scale = 1.2f;

	public void StartPulse(){
		transform.DOKill();
		transform.localScale = Vector3.one;
		transform.DOScale(new Vector3(scale, scale, scale), time).SetLoops(-1, LoopType.Yoyo);
	}

	/// <summary>
	/// Kills the pulse and eases back to scale 1; harmless when nothing is running.
	/// </summary>
	public void StopPulse(){
		transform.DOKill();
		transform.DOScale(Vector3.one, time);
	}

	/// <summary>
	/// A single pulse out to scale and back.
	/// </summary>
	public void StartPulseOnce(){
		transform.DOKill();
		transform.localScale = Vector3.one;
		transform.DOScale(new Vector3(scale, scale, scale), time).SetLoops(2, LoopType.Yoyo);
	}
}
