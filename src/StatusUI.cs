/*
 * Declares two private fields; Initialize, EnterUI and LeaveUI have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusUI : MonoBehaviour {
	private string DefaultString;
	private Text StatusUI_str;
	
	
	public void Initialize()
	{
		
	}
	
	public void EnterUI()
	{
		
	}
	
	public void LeaveUI()
	{
		
	}
}
