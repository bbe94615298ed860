/*
 * Swings the transform to the Euler angles (rotateX, rotateY, rotateZ) and back forever with an
 * InOutQuad ease, starting in Start when activeOnStart is set.
 */
using UnityEngine;
using DG.Tweening;

public class rotatetween : MonoBehaviour {
	public float rotateZ = 0.2f;
	public float rotateX;
						public float rotateY;
	public float time = 0.5f;
	private Vector3 origRotation;
	public bool activeOnStart = true;

	// Use this for initialization
	void Start () {
		if (activeOnStart) StartRotate();
	}
	
	/// <summary>
	/// Kills the loop and eases back to zero rotation over 0.3 s; OnDisable calls this too.
	/// </summary>
	public void StopRotate(){
		DOTween.Kill(transform);
		transform.DORotate(new Vector3(0, 0, 0), 0.3f);
	}

	public void StartRotate(){
		DOTween.Kill(transform);
		transform.Rotate(Vector3.zero, Space.Self);
		transform.DORotate(new Vector3(rotateX, rotateY, rotateZ), time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}

	void OnDisable(){
		StopRotate();
	}
}
