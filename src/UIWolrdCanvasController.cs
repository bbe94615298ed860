/*
 * Shows or hides the world-space UI under this object as the player enters or leaves the trigger:
 * each child fades in over 0.3 s, starts its movetween motion and becomes clickable, and exit
 * reverses all three.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening ;

public class UIWolrdCanvasController : MonoBehaviour 
{
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") 
		{
			for (int i=0;i<transform.childCount;i++)
			{
				// Killing the running fade first keeps a quick enter and exit from fighting over
				// alpha; every child must have a CanvasGroup.
				transform.GetChild(i).GetComponent<CanvasGroup>().DOKill();

				if(transform.GetChild(i).GetComponent<movetween>())
					transform.GetChild(i).GetComponent<movetween>().StartMove();

				transform.GetChild(i).GetComponent<CanvasGroup>().DOFade(1.0f,0.3f);

				if(transform.GetChild(i).GetComponent<Button>())
					transform.GetChild(i).GetComponent<Button>().interactable = true;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player") 
		{
			for (int i=0;i<transform.childCount;i++)
			{
				transform.GetChild(i).GetComponent<CanvasGroup>().DOKill();
				
				if(transform.GetChild(i).GetComponent<movetween>())
					transform.GetChild(i).GetComponent<movetween>().StopMove();

				transform.GetChild(i).GetComponent<CanvasGroup>().DOFade(0.0f,0.3f);
				
				if(transform.GetChild(i).GetComponent<Button>())
					transform.GetChild(i).GetComponent<Button>().interactable = false;
			}
		}
	}

}
