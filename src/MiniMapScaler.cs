/*
 * Each frame, sets MiniMapCamera's viewport to Size.width by Size.height pixels, 10 from the left
 * and Size.y below the screen top, and applies Skin, or the first StyleManager skin, to the GUI.
 */
using UnityEngine;

public class MiniMapScaler : MonoBehaviour
{
	public Camera MiniMapCamera;

	public GUISkin Skin;

	public Rect Size = new Rect(10,10, 200,200);

	void Start ()
	{
		StyleManager Style = (StyleManager)FindObjectOfType(typeof(StyleManager));
		if(Style && Skin == null)
		{
			Skin = Style.GetSkin(0);			
		}

	}

	void Update ()
	{
		if(MiniMapCamera != null)
		{
			MiniMapCamera.pixelRect = new Rect(10,Screen.height - (Size.y + Size.height),Size.width,Size.height);
		}
		
	}


	void OnGUI()
	{		
		if(Skin)
		{
			GUI.skin = Skin;
		}

	}

}
