/*
 * Drives the pause menu: PauseGame forwards the pause state to GameSettings and animates the
 * window and black overlay in or out with DOTween. ToggleToSettings crossfades between the main
 * and settings screens. Start loads four gameplay options from PlayerPrefs into GamePlayToggles
 * and labels each yes or no. SettingsButtonFunction handles a change by toggle index, saving the
 * choice and updating GameSettings, and for music the music manager too. Options are stored
 * inverted, with 0 meaning on and 1 meaning off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core.Enums;

public class PauseUI : MonoBehaviour {

	///---*AssignedInInspector
	public CanvasGroup _blackOverlay_CanvasGroup;
	public CanvasGroup _pauseWindow_CanvasGroup;
	public RectTransform _pauseWindow_RectTrans;
	public GameObject GoToTownBTN;
	public GameObject ReplyBTN;

	public CanvasGroup MainScreen_CanvasGroup;
	public CanvasGroup SettingsScreen_CanvasGroup;

	/// <summary>
	/// Fixed order by index: 0 damage numbers, 1 enemy health bars, 2 music, 3 SFX; each toggle
	/// needs a Text as its first child.
	/// </summary>
	public Toggle[] GamePlayToggles;


	private bool gamePaused=false;
	/// <summary>
	/// True only while Start assigns toggle values, so SettingsButtonFunction ignores the
	/// value-changed events those assignments raise.
	/// </summary>
	private bool initialSetup=false;

	public BUTTON_SFX button_sfx;
	


	public void PauseGame(bool toggle){
		GameSettings._instance.PauseGame (toggle);
		gamePaused = toggle;

		// Pausing at _CurrentLevel 3 or lower disables the town and replay buttons; this method
		// never enables them.
		if (toggle && GameSettings._CurrentLevel <= 3) {
			GoToTownBTN.GetComponent<Button>().interactable = false;
			ReplyBTN.GetComponent<Button>().interactable = false;
		}

		float windowAlpha = (toggle) ? 1f : 0f;

		if (toggle) {
			// Pausing drops the window to the anchor origin with a bounce; resuming slides it 1080
			// units up.
			_pauseWindow_RectTrans.DOAnchorPos(new Vector2(0,0),0.5f).SetEase(Ease.OutBounce);
		}else{
			_pauseWindow_RectTrans.DOAnchorPos(new Vector2(0,1080),0.5f).SetEase(Ease.OutQuint);
		}

		// The overlay fades over 1 s while the window moves over 0.5 s, and interaction and
		// raycast blocking switch at once.
		_blackOverlay_CanvasGroup.DOFade (windowAlpha, 1f);
		_blackOverlay_CanvasGroup.interactable = toggle;
		_pauseWindow_CanvasGroup.interactable = toggle;
		_blackOverlay_CanvasGroup.blocksRaycasts = toggle;
		_pauseWindow_CanvasGroup.blocksRaycasts = toggle;


	}

	public void ReplyLevel(){
		LevelChooser.instance.ReplayLevel ();
	}
	/// <summary>
	/// Scene changes go through LevelChooser: index 1 for the main menu and 2 for town.
	/// </summary>
	public void GoToMainMenu(){
		LevelChooser.instance.ChooseLevel (1);
	}
	public void GoToTown(){
		LevelChooser.instance.ChooseLevel (2);
	}

	/// <summary>
	/// Switches which screen receives input immediately, then crossfades both over 0.5 s.
	/// </summary>
	public void ToggleToSettings(bool toggle){
		MainScreen_CanvasGroup.interactable = !toggle;
		SettingsScreen_CanvasGroup.interactable = toggle;
		
		MainScreen_CanvasGroup.blocksRaycasts = !toggle;
		SettingsScreen_CanvasGroup.blocksRaycasts = toggle;
		
		MainScreen_CanvasGroup.DOFade ((toggle) ? 0f : 1f , 0.5f);
		SettingsScreen_CanvasGroup.DOFade ((toggle) ? 1f : 0f , 0.5f);


	}





	void Start () {
		initialSetup = true;

//		Display Damage Number
		GamePlayToggles [0].isOn = (PlayerPrefs.GetInt ("CHARACTER_Options_DamageNumbers", 0) == 0) ? true: false;
		GamePlayToggles [0].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [0].isOn) ? "yes" : "no";
		GamePlayToggles [0].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [0].isOn) ? Color.white : Color.red;

//		Display Enemy Health Bar
		GamePlayToggles [1].isOn = (PlayerPrefs.GetInt ("CHARACTER_Options_EnemyHealthBars", 0) == 0 )? true:false ;
		GamePlayToggles [1].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [1].isOn) ? "yes" : "no";
		GamePlayToggles [1].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [1].isOn) ? Color.white : Color.red;

//		Music 
		GamePlayToggles [2].isOn = (PlayerPrefs.GetInt ("CHARACTER_Options_Music", 0) == 0)? true: false;
		GamePlayToggles [2].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [2].isOn) ? "yes" : "no";
		GamePlayToggles [2].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [2].isOn) ? Color.white : Color.red;

//		SFX
		GamePlayToggles [3].isOn = (PlayerPrefs.GetInt ("CHARACTER_Options_SFX", 0) == 0)? true:false;
		GamePlayToggles [3].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [3].isOn) ? "yes" : "no";
		GamePlayToggles [3].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [3].isOn) ? Color.white : Color.red;


		initialSetup = false;
	}


	public void SettingsButtonFunction(int i){
		if (initialSetup)
			return;

		// Each case plays the click sound, relabels the toggle, saves its inverted state and
		// updates the matching GameSettings flag; the music case also switches MusicManager at
		// once.
		switch (i) {
		case 0:
			button_sfx.Clicked ();
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [i].isOn) ? "yes" : "no";
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [i].isOn) ? Color.white : Color.red;
			PlayerPrefsElite.SetInt ("CHARACTER_Options_DamageNumbers", (GamePlayToggles [i].isOn) ? 0 : 1);
			GameSettings._Options_DamageNumbersEnabled = (GamePlayToggles[i].isOn);
			break;
		case 1:
			button_sfx.Clicked ();
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [i].isOn) ? "yes" : "no";
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [i].isOn) ? Color.white : Color.red;
			PlayerPrefsElite.SetInt ("CHARACTER_Options_EnemyHealthBars", (GamePlayToggles [i].isOn) ? 0 : 1);
			GameSettings._Options_EnemyHPBarsEnabled = (GamePlayToggles[i].isOn);
			break;
		case 2:
			button_sfx.Clicked ();
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [i].isOn) ? "yes" : "no";
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [i].isOn) ? Color.white : Color.red;
			PlayerPrefsElite.SetInt ("CHARACTER_Options_Music", (GamePlayToggles [i].isOn) ? 0 : 1);
			MusicManager._instance.ToggleMusic ((GamePlayToggles [i].isOn));
			GameSettings._Options_MusicEnabled = (GamePlayToggles[i].isOn);
			break;
		case 3:
			button_sfx.Clicked ();
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().text = (GamePlayToggles [i].isOn) ? "yes" : "no";
			GamePlayToggles [i].transform.GetChild (0).GetComponent<Text> ().color = (GamePlayToggles [i].isOn) ? Color.white : Color.red;
			PlayerPrefsElite.SetInt ("CHARACTER_Options_SFX", (GamePlayToggles [i].isOn) ? 0 : 1);
			GameSettings._Options_SFXEnabled = (GamePlayToggles[i].isOn);
			break;
		}

	}





}
