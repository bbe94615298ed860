/*
 * Holds a money Text reference; Initialize, EnterUI and LeaveUI have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InventoryUI : MonoBehaviour {
    public Text MoneyText;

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
