/*
 * Forwards UI button presses to the shared IAPUI instance's gem shop and converter.
 */
using UnityEngine;

public class InAppOpener : MonoBehaviour
{
	public void OpenGemShop()
	{
		IAPUI._instance.OpenBuyGems();
	}

	public void OpenConverter()
	{
		IAPUI._instance.OpenConverter();
	}
}
