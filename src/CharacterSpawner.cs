using UnityEngine;

/// <summary>
/// Spawns the hero for the saved slot together with the menu canvases the hero needs.
/// </summary>
public class CharacterSpawner : MonoBehaviour
{
    public GameObject[] characterToChoose;
    public GameObject SecurityKeyManager;
    public GameObject MenuCanvas;
    public GameObject LevelCompleteCanvas;
    public GameObject CharacterCanvas;
    public GameObject MSGUI_Canvas;
    public GameObject YesNoPopUp_Canvas;
    public GameObject InAppCanvas;
    private GameObject currentlySelectedCharacter;
    private int CurrentSlot;
    private int currentCharacterClass;
    private static CharacterSpawner characterSpanwer;

    public static CharacterSpawner _CharacterSpawner
    {
        get
        {
            // Lazily caches the CharacterSpawner found in the scene; a destroyed one (an earlier scene's) is looked up again.
            if (!characterSpanwer) characterSpanwer = GameObject.FindObjectOfType<CharacterSpawner>();
            return characterSpanwer;
        }
    }

    void Start()
    {
        //Create Security Key Manager
        Instantiate(SecurityKeyManager);

        GameObject ThisUI = Instantiate(MenuCanvas) as GameObject;
        ThisUI.name = "MenuCanvas";

        // Scenes at build index 4 or above also get a level-complete canvas.
        if (Application.loadedLevel >= 4)
        {
            Instantiate(LevelCompleteCanvas);
        }

        // The HUD keeps a reference to the character canvas it creates.
        ThisUI.GetComponent<CharacterHUD>().CharacterUI = Instantiate(CharacterCanvas) as GameObject;

        //Run if its not a test mode level
        if (JustSpawnAChar == 0)
        {
            //make sure the current slot is verified
            //otherwise the game could crash
            if (PlayerPrefsElite.VerifyInt("CHARACTER_CurrentSlot"))
            {
                //get the current slot
                CurrentSlot = PlayerPrefs.GetInt("CHARACTER_CurrentSlot");

                //make sure the any files the game needs can pass all the tests
                //security test runs in this statement
                if (PlayerPrefsElite.VerifyInt("CHARACTER" + CurrentSlot.ToString() + "_Class"))
                {

                    // Classes are stored 1-based, so class 1 selects characterToChoose[0], and a
                    // class of 0 would index -1.
                    currentCharacterClass = PlayerPrefs.GetInt("CHARACTER" + CurrentSlot.ToString() + "_Class");
                    // A class larger than the array length throws here.
                    currentlySelectedCharacter = characterToChoose[currentCharacterClass - 1];

                    Instantiate(currentlySelectedCharacter, transform.position, Quaternion.identity);
                }
                else
                {
                    // A failed class check spawns no hero at all.
                    GameSettings.CheatingDetected();
                }
            }
            else
            {
                // The slot defaults to 1 so GetCurrentSlot still returns a usable value after a
                // failed check.
                CurrentSlot = 1;
                GameSettings.CheatingDetected();
            }
        }
        else
        {
            //non production mode
            Instantiate(characterToChoose[JustSpawnAChar - 1], transform.position, Quaternion.identity);
        }

        // These canvases are created on every path, including the ones that spawn no hero.
        Instantiate(InAppCanvas);
        Instantiate(MSGUI_Canvas);
        Instantiate(YesNoPopUp_Canvas);
    }

    public int GetCurrentSlot()
    {
        return CurrentSlot;
    }

    /// <summary>
    /// Zero loads the saved character, while any other value spawns characterToChoose[value - 1]
    /// directly and skips the saved-slot checks.
    /// </summary>
    public int JustSpawnAChar = 0;
}
