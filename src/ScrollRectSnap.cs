using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Snaps horizontal page content after a swipe. Every child is a page and needs an Animator with a
/// ScaleUp bool.
/// </summary>
public class ScrollRectSnap : MonoBehaviour
{
    int screens;
    int CurrentScreen;

    [Tooltip("What is default page/screen")]
    public int DefaultScreen=1;

    float OffsetValue=480;
    float SnapValue;
    ScrollRect scroll;

    bool Dragging;
    float BeginPositionXofTouch;
    int SelectedScreen;
	

    void Start()
    {
        //Initialization
        scroll = GetComponent<ScrollRect>();
		
		// DefaultScreen counts from 1 and SelectedScreen from 0; CurrentScreen counts down from 0
		// as later pages move the content left, so the default of 1 gives 0 for both.
		SelectedScreen = (DefaultScreen - 1);
		CurrentScreen = -SelectedScreen;

        //Calculate how many screens do we have
		screens = transform.childCount;

		// With content x at 960 and 4 pages this is 240, so pages sit 240 + 480 = 720 apart.
		SnapValue = (GetComponent<RectTransform>().position.x / screens);

        //Positioning screens
        for (int s = 0; s < transform.childCount; s++)
        {
			// Pages land at 720, 1440, 2160 and so on, using the numbers above.
			transform.GetChild(s).transform.position = new Vector3(( SnapValue + OffsetValue) * (s + 1), transform.GetChild(s).transform.position.y, transform.GetChild(s).transform.position.z);
        }
		
		transform.GetChild(SelectedScreen).GetComponent<Animator>().SetBool("ScaleUp", true);

    }

    void Update()
    {
        //If input touch currently began (player made first touch) we store X axis position of touch (useful for mouse cursor on pc)
        if (Input.GetMouseButtonDown(0))
        {
            BeginPositionXofTouch = Input.mousePosition.x;
        }

        //If touch is ended, we check how long is path of touch from moment when touch began and when touch ended
        if (Input.GetMouseButtonUp(0))
        {
			// The swipe is measured as a fraction of screen width: 300 px on a 1080 px screen is
			// about 0.28, past the 0.2 threshold.
			float Distance = (Input.mousePosition.x - BeginPositionXofTouch) / Screen.width;

			//If distance is larger than 20% we move to next screen
			if (Distance > 0.2f && CurrentScreen != 0)
			{
				transform.GetChild(SelectedScreen).GetComponent<Animator>().SetBool("ScaleUp", false);
                
				CurrentScreen += 1;
				SelectedScreen -= 1;
				transform.GetChild(SelectedScreen).GetComponent<Animator>().SetBool("ScaleUp", true);
			}

			//If distance is smaller than -20% we move to previous screen
			if (Distance < -0.2f && CurrentScreen != -(screens - 1))
			{
				transform.GetChild(SelectedScreen).GetComponent<Animator>().SetBool("ScaleUp", false);

				CurrentScreen -= 1;
				SelectedScreen += 1;
				transform.GetChild(SelectedScreen).GetComponent<Animator>().SetBool("ScaleUp", true);
			}
		}

		//If we are not touching screen, move menu to determined position
		if (!Dragging)
		{
			// With elasticity 0.1 at 60 fps the factor is 30 × 0.1 / 60 = 0.05 per frame. Lerp
			// clamps factors above 1, which makes the snap instant.
			float NewX = Mathf.Lerp(GetComponent<RectTransform>().position.x, CurrentScreen * (SnapValue + OffsetValue), 30 * scroll.elasticity * Time.deltaTime);
				

			GetComponent<RectTransform>().position = new Vector3(NewX, GetComponent<RectTransform>().position.y, GetComponent<RectTransform>().position.z);
		}
	}

    /// <summary>
    /// Snapping pauses between Drag and DragEnd.
    /// </summary>
    public void Drag()
    {
        Dragging = true;
    }

    public void DragEnd()
    {
        Dragging = false;
    }
}
