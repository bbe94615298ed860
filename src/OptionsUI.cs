/*
 * Drives an options panel that slides down into view over a fading overlay, switches between
 * category tabs, and loads and saves on/off preferences through PlayerPrefs. Start parks the panel
 * above the screen, hides every category window, shows the first one, and reads each toggle from
 * its saved key while initialSetUp is true. ChangeCategory resets all tabs and fades in the chosen
 * one, and OpenCloseOptions slides the panel and ends by showing category 0. The toggle handlers
 * write back to PlayerPrefs, where 0 means on and 1 means off, and the remaining methods hand off
 * to other systems.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class OptionsUI : MonoBehaviour  {

	public RectTransform optionsMenu;

	/// <summary>
	/// Paired by index with CategoryWindows; each button's first child must hold a Text, plus a
	/// pulsetween component for ChangeCategory.
	/// </summary>
	public Transform[] CategoryButtons;
	public CanvasGroup[] CategoryWindows;
    /// <summary>
    /// Index 0 is saved under the damage-numbers key and index 1 under the enemy-health-bars key;
    /// each toggle's first child is its Text label.
    /// </summary>
    public Toggle[] GamePlayToggles;
    /// <summary>
    /// Index 0 is saved under the music key and index 1 under the SFX key, with the same label
    /// layout as GamePlayToggles.
    /// </summary>
    public Toggle[] ControlToggles;


    /// <summary>
    /// Overlay behind the panel; it blocks raycasts only while the options are open.
    /// </summary>
    public CanvasGroup OptionFade;
	/// <summary>
	/// While true, both toggle handlers return at once, so loading saved values in Start does not
	/// write them back or play the click sound if the toggles' change events call those handlers.
	/// </summary>
	private bool initialSetUp = false;

	/// <summary>
	/// Height of this object's RectTransform, used as the anchored Y that hides optionsMenu.
	/// </summary>
	private float TopOfScreen;

	public BUTTON_SFX button_sfx;
	public GameObject[] _Achiv_Lead_Buttons;

	// Use this for initialization

	void Start() {

		// After these five calls button 0 ends hidden and buttons 1 and 2 shown, so the array
		// needs at least three entries.
		_Achiv_Lead_Buttons[0].SetActive(false);
		_Achiv_Lead_Buttons[1].SetActive(false);
		_Achiv_Lead_Buttons[2].SetActive(false);

		_Achiv_Lead_Buttons[1].SetActive(true);
		_Achiv_Lead_Buttons[2].SetActive(true);
		
		// Parking the panel one full height up keeps it out of view until OpenCloseOptions slides
		// it to (0, 0).
		TopOfScreen = this.GetComponent<RectTransform>().rect.height;
		optionsMenu.anchoredPosition = new Vector2(0, TopOfScreen);

		// Every window is moved to the origin and made invisible and non-interactive so that only
		// the one chosen below shows.
		foreach (CanvasGroup c in CategoryWindows)
		{
			c.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

			c.alpha = 0;
			c.interactable = false;
			c.blocksRaycasts = false;
		}

		foreach (Transform b in CategoryButtons)
		{
			// Each button goes to the front of the sibling list and draws first; the selected one
			// is later moved last so it draws on top.
			b.SetAsFirstSibling();
			
			b.GetChild(0).GetComponent<Text>().DOColor(new Color(0.44f,0.379f,0.379f), 0.5f);
		}

		initialSetUp  = true;

		// Category 0 is the starting tab and is shown at once rather than faded in.
		CategoryButtons[0].SetAsLastSibling();

		CategoryButtons[0].GetChild(0).GetComponent<Text>().DOColor(Color.white, 0.5f);
		CategoryWindows[0].alpha = 1;
		CategoryWindows[0].interactable = true;
		CategoryWindows[0].blocksRaycasts = true;

		//set current buttons to savedata
		GamePlayToggles[0].isOn = PlayerPrefs.GetInt("CHARACTER_Options_DamageNumbers", 0) == 0 ? true : false; 	GamePlayToggles[0].transform.GetChild(0).GetComponent<Text>().text = GamePlayToggles[0].isOn == true ? "yes" :"no";
		GamePlayToggles[0].transform.GetChild(0).GetComponent<Text>().color = GamePlayToggles[0].isOn == true ? Color.white :Color.red;
		// A stored 0 or a missing key gives isOn true with a white "yes"; a stored 1 gives isOn
		// false with a red "no".
		GamePlayToggles[1].isOn = PlayerPrefs.GetInt("CHARACTER_Options_EnemyHealthBars", 0) == 0 ? true : false; 	GamePlayToggles[1].transform.GetChild(0).GetComponent<Text>().text = GamePlayToggles[1].isOn == true ? "yes" :"no";
		GamePlayToggles[1].transform.GetChild(0).GetComponent<Text>().color = GamePlayToggles[1].isOn == true ? Color.white :Color.red;

		ControlToggles[0].isOn = PlayerPrefs.GetInt("CHARACTER_Options_Music", 0) == 0 ? true : false;				ControlToggles[0].transform.GetChild(0).GetComponent<Text>().text = ControlToggles[0].isOn == true ? "yes" :"no";
		ControlToggles[0].transform.GetChild(0).GetComponent<Text>().color = ControlToggles[0].isOn == true ? Color.white :Color.red;
		ControlToggles[1].isOn = PlayerPrefs.GetInt("CHARACTER_Options_SFX", 0) == 0 ? true : false;				ControlToggles[1].transform.GetChild(0).GetComponent<Text>().text = ControlToggles[1].isOn == true ? "yes" :"no";
		ControlToggles[1].transform.GetChild(0).GetComponent<Text>().color = ControlToggles[1].isOn == true ? Color.white :Color.red;	

		initialSetUp  = false;

		// Tab 3 is hidden after setup, so CategoryButtons needs at least four entries.
		CategoryButtons[3].gameObject.SetActive(false);
	}

	/// <summary>
	/// An index outside either array throws. Tweens targeting every window and every button's
	/// Transform are killed first so earlier fades and scales stop before the new state is set.
	/// </summary>
	public void ChangeCategory(int index){

		foreach (CanvasGroup c in CategoryWindows)
		{
			DOTween.Kill(c);
			c.alpha = 0;
			c.interactable = false;
			c.blocksRaycasts = false;
		}
		
		foreach (Transform b in CategoryButtons)
		{
			DOTween.Kill(b);
			b.SetAsFirstSibling();
			b.transform.DOScale(Vector3.one, 0.5f);
			b.GetChild(0).GetComponent<Text>().DOColor(new Color(0.44f,0.379f,0.379f), 0.5f);

			b.GetChild(0).gameObject.GetComponent<pulsetween>().StopPulse();
		}
		// Moving the chosen button last draws it above the others; its window fades in over 0.5 s
		// while the rest were cleared to alpha 0 at once.
		CategoryButtons[index].SetAsLastSibling();
		CategoryButtons[index].GetChild(0).GetComponent<Text>().DOColor(Color.white, 0.5f);
		CategoryButtons[index].GetChild(0).GetComponent<pulsetween>().StartPulse();
		
		CategoryWindows[index].DOFade(1, 0.5f);
		CategoryWindows[index].interactable = true;
		CategoryWindows[index].blocksRaycasts = true;
	}

	/// <summary>
	/// True opens and false closes; killing tweens on both targets first lets a quick reopen or
	/// reclose take over a slide already in progress.
	/// </summary>
	public void OpenCloseOptions(bool b){

		DOTween.Kill(optionsMenu);
		DOTween.Kill(OptionFade);

		if (b)
		{
			optionsMenu.DOAnchorPos(new Vector2(0,0), 0.5f).SetEase(Ease.OutBounce);
			OptionFade.DOFade(1, 0.3f);
			OptionFade.blocksRaycasts = true;
			OptionFade.interactable = true;
		}
		else
		{
			// Category 0 is reset again once the slide out has finished.
			optionsMenu.DOAnchorPos(new Vector2(0,TopOfScreen), 0.5f).SetEase(Ease.OutQuint).OnComplete(() => {ChangeCategory(0);} );
			OptionFade.DOFade(0, 0.3f);
			OptionFade.blocksRaycasts = false;
			OptionFade.interactable = false;
		}

		// Runs on both open and close, so the first tab shows right away.
		ChangeCategory(0);
	}

	/// <summary>
	/// i selects the toggle, and values other than 0 and 1 do nothing. A toggle that is on saves 0
	/// and one that is off saves 1, matching how Start reads them.
	/// </summary>
	public void GamePlayButtonFunction(int i){

		if (initialSetUp)
			return;

		switch(i){
            case 0:	GamePlayToggles[i].transform.GetChild(0).GetComponent<Text>().text = GamePlayToggles[i].isOn == true ? "yes" :"no";
			GamePlayToggles[i].transform.GetChild(0).GetComponent<Text>().color = GamePlayToggles[i].isOn == true ? Color.white :Color.red;
			PlayerPrefs.SetInt("CHARACTER_Options_DamageNumbers", GamePlayToggles[i].isOn == true ? 0 : 1);
			button_sfx.Clicked();
					break;
			case 1: GamePlayToggles[i].transform.GetChild(0).GetComponent<Text>().text = GamePlayToggles[i].isOn == true ? "yes" :"no";
			GamePlayToggles[i].transform.GetChild(0).GetComponent<Text>().color = GamePlayToggles[i].isOn == true ? Color.white :Color.red;
			PlayerPrefs.SetInt("CHARACTER_Options_EnemyHealthBars", GamePlayToggles[i].isOn == true ? 0 : 1);
			button_sfx.Clicked();
					break;
		}
	}
    
    /// <summary>
    /// Same pattern as GamePlayButtonFunction; only the music case also passes the new state to
    /// MusicManager.
    /// </summary>
    public void ControlButtonFunction(int i){
        
        if (initialSetUp)
            return;
        
        switch(i){
            case 0:	ControlToggles[i].transform.GetChild(0).GetComponent<Text>().text = ControlToggles[i].isOn == true ? "yes" :"no";
            ControlToggles[i].transform.GetChild(0).GetComponent<Text>().color = ControlToggles[i].isOn == true ? Color.white :Color.red;
                PlayerPrefs.SetInt("CHARACTER_Options_Music", ControlToggles[i].isOn == true ? 0 : 1);
                MusicManager._instance.ToggleMusic(ControlToggles[i].isOn==true);
                button_sfx.Clicked();
                break;
            case 1: ControlToggles[i].transform.GetChild(0).GetComponent<Text>().text = ControlToggles[i].isOn == true ? "yes" :"no";
            ControlToggles[i].transform.GetChild(0).GetComponent<Text>().color = ControlToggles[i].isOn == true ? Color.white :Color.red;
                PlayerPrefs.SetInt("CHARACTER_Options_SFX", ControlToggles[i].isOn == true ? 0 : 1);
                button_sfx.Clicked();
                break;
        }
    }

    /// <summary>
    /// Passes the string unchanged to Application.OpenURL, so the caller supplies the full address.
    /// </summary>
    public void OpenURL(string url){
        Application.OpenURL(url);
    }
    
    public void ShowLeaderboard(){
        AchivementSystem.instance.ShowLeaderboard();   
    }
    
    public void ShowAchievements(){
        AchivementSystem.instance.ShowAchievements();   
    }

    public void RestorePurchases(){
		MSGSystem._instance.DisplayMSG("Restoring Purchases...!",2,Color.green);
    }
    
}
