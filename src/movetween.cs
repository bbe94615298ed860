/*
 * Moves a UI element back and forth between its start position and that position offset by (moveX,
 * moveY), looping until StopMove tweens it back to the start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening ;

public class movetween : MonoBehaviour {
	
	public float moveX;
	public float moveY;
	
	private float tweenX;
	private float tweenY;
	
	private Vector2 origPos;

	public float time = 0.5f ;

	public bool activeOnStart = true ;
	
	// Use this for initialization
	void Start () 
	{
		tweenX = GetComponent<RectTransform>().anchoredPosition.x + moveX;
		tweenY = GetComponent<RectTransform>().anchoredPosition.y + moveY;
		origPos = GetComponent<RectTransform>().anchoredPosition;

		if(activeOnStart)
			StartMove();
	}
	
	public void StopMove()
	{
		GetComponent<RectTransform>().DOKill();
		GetComponent<RectTransform>().DOAnchorPos(origPos,time);
	}
	
	public void StartMove()
	{
		GetComponent<RectTransform>().DOKill();
		// Yoyo with -1 loops runs to the target and back indefinitely, each leg taking time
		// seconds.
		GetComponent<RectTransform>().DOAnchorPos(new Vector2(tweenX,tweenY),time).SetLoops(-1,LoopType.Yoyo);
	}
	
	void OnDisable()
	{
		// Disabling tweens the element back to its original position.
		StopMove();
	}
}
