/*
 * Hands out one of the Inspector-assigned GUI skins by array index.
 */
using UnityEngine;

public class StyleManager : MonoBehaviour
{
	public GUISkin[] Skins;

	public GUISkin GetSkin(int index)
	{
		return Skins[index];
	}
}
