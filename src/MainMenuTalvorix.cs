/*
 * Runs the title screen, the character-slot screen and the class-picker screen, switching between
 * them by fading three CanvasGroups and turning their raycast blocking and interactivity on or
 * off. Each of the three UI slots (index 0 to 2) maps to a save number in PlayerPrefs keys: index
 * 0 uses 3, and 1 and 2 use themselves. Start loads names, levels and bought slots. PlayPressed
 * rebuilds the slot models from the saved classes. CharacterSelected then either focuses an
 * occupied slot or opens the class picker, whose choseClass saves the class and returns through
 * CharacterSelected. A slot's RawImage colour doubles as its occupied flag: white means filled and
 * black means empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MainMenuTalvorix : MonoBehaviour {

        public RectTransform MainMenu;
        public RectTransform CharSelect;
        public RectTransform ClassSelect;
        public RectTransform medal;
        public RectTransform buttonHolder;
        public Animator smoke;
        public Animator coins;
        public Animator medalAnim;
        public Animator classGlow;
        public CanvasGroup MainCanvas;
        public CanvasGroup CharSelectCanvas;
        public CanvasGroup ClassSelectCanvas;
        public RectTransform[] socialButtons;
        public CanvasGroup lightCanvas;
        /// <summary>
        /// Holds this object's rect height. Start uses it as the x offset that hides buttonHolder
        /// before PlayAnimations slides it to zero.
        /// </summary>
        private float RightSide;
        public RectTransform classBackGlow;
        public RectTransform[] classes;
        public Text ClassText;
        public Image skyGlow;
        public RectTransform[] rockPillars;
        public RectTransform[] characterStats;
        public RectTransform glowHolder;
        public Image innerGlow;
        public Image outerGlow;
        /// <summary>
        /// The colour of each entry is read by CharacterSelected (red above 0.5 means occupied).
        /// UpdateCharacterModelSlot sets it to white and ConfirmedDeleteCharacter sets it to black.
        /// </summary>
        public RawImage[] CharacterModels;
        /// <summary>
        /// PurchaseSlots[i] pairs with the key "PurchasedSaveSlot" + (i + 1), both in Start and in
        /// PurchesedSlot.
        /// </summary>
        public GameObject[] PurchaseSlots;
        /// <summary>
        /// The UI slot (0 to 2) currently being worked on. UpdateCharacterModelSlot, choseClass and
        /// StartGame read it, so it must be set before those calls.
        /// </summary>
        private int characterIndex = 0;
        /// <summary>
        /// Which array serves which UI slot is fixed in UpdateCharacterModelSlot: slot 1 uses
        /// CharactersSlot1, slot 0 uses CharactersSlot2 and slot 2 uses CharactersSlot3.
        /// </summary>
        public GameObject[] CharactersSlot1;
        public GameObject[] CharactersSlot2;
        public GameObject[] CharactersSlot3;
        /// <summary>
        /// Class index picked in the class screen. It is stored as 3 in place of 0 when saved, and
        /// PlayPressed maps a loaded 3 back to 0.
        /// </summary>
        public int currentClassSelectedInCreation = 0;
        public GameObject RateButton;
        public GameObject PlayButton;
        public GameObject[] ClassBanners;
        public InputField[] nameField;
        public Text[] LevelTexts;
        /// <summary>
        /// Class shown in each UI slot, filled by UpdateCharacterModelSlot and used by
        /// CharacterSelected to pick which ClassBanner to show.
        /// </summary>
        int[] classesInSlots = new int[3];
        static MainMenuTalvorix instance;
        /// <summary>
        /// Static handle to the menu, assigned in Start, so other scripts can only use it after
        /// this Start has run.
        /// </summary>
        public static MainMenuTalvorix _instance
        {
                set
                {
                        instance = value;
                }
                get
                {
                        return instance;
                }
        }
        // Use this for initialization
        void Start()
        {
                _instance = this;
                for( int i = 0 ; i < 3 ; i++ )
                {
                        ClassBanners[i].SetActive( false );
                }
                // The height, not the width, is used here as the horizontal offset for
                // buttonHolder.
                RightSide = GetComponent<RectTransform>().rect.height;
                buttonHolder.anchoredPosition = new Vector2( RightSide , 0 );
                foreach( RectTransform social in socialButtons )
                {
                        social.transform.localScale = Vector3.zero;
                }

                MainMenu.anchoredPosition = Vector2.zero;
                ClassSelect.anchoredPosition = Vector2.zero;
                CharSelectCanvas.alpha = 0;
                ClassSelectCanvas.alpha = 0;
                CharSelect.anchoredPosition = Vector2.zero;
                medal.transform.localScale = new Vector3( 2 , 2 , 2 );
                // When the 0.5 s bounce from scale 2 to 1 finishes, PlayAnimations starts the
                // smoke, coins and button intro.
                medal.transform.DOScale( Vector3.one , 0.5f ).SetEase( Ease.OutBounce ).OnComplete( PlayAnimations );
                skyGlow.DOFade( 0.5f , 1 ).SetEase(Ease.InOutSine).SetLoops( -1 , LoopType.Yoyo );
                PlayButton.GetComponent<Button>().interactable = false;
                RateButton.SetActive( true );
                // Only slots 1 and 2 can be bought. If the key fails verification the buy button
                // is shown; if it verifies with value 1 the button is hidden.
                for( int i = 1 ; i < 3 ; i++ )
                {
                        if( PlayerPrefsElite.VerifyInt( "PurchasedSaveSlot" + i ) )
                        {
                                if( PlayerPrefs.GetInt( "PurchasedSaveSlot" + i ) == 1 )
                                {
                                        PurchaseSlots[i - 1].SetActive( false );
                                }
                        }
                        else
                        {
                                PurchaseSlots[i - 1].SetActive( true );
                        }
                }
                for( int i = 0 ; i < 3 ; i++ )
                {
                        nameField[i].enabled = false;
                        // Reads use the save-number mapping, so nameField[0] shows
                        // CHARACTER3_CharacterName, falling back to "enter name".
                        nameField[i].text = PlayerPrefs.GetString( "CHARACTER" + ( i == 0 ? 3 : i ) + "_CharacterName" , "enter name" );
                        LevelTexts[i].text = "level " + PlayerPrefs.GetInt( "CHARACTER" + ( i == 0 ? 3 : i ) + "_Level" , 1 );
                }
        }

        public void RateMe( )
        {
                UniRate.Instance.PromptIfNetworkAvailable();
        }

        public void OpenWebsite( string websiteName )
        {
                Application.OpenURL( websiteName );
        }

        public void SaveTheNameEntered( int id )
        {
                // Written under the same mapped key that Start reads, so UI index 0 writes
                // CHARACTER3_CharacterName.
                PlayerPrefsElite.SetString( "CHARACTER" + ( id == 0 ? 3 : id ) + "_CharacterName" , nameField[id].text );
        }

        public void RenameButtonPress( int id )
        {
                // The field is only enabled once an occupied slot has been selected, so the button
                // does nothing on empty slots.
                if( nameField[id].enabled )
                        nameField[id].ActivateInputField();
        }

        public void PlayPressed()
        {
                MainCanvas.DOFade( 0.0f , 0.5f ).OnComplete( ( ) =>
                {
                        MainCanvas.blocksRaycasts = false;
                        MainCanvas.interactable = false;
                } );
                // Stops any running fade on the slot screen (for example a fade-out started by
                // CharacterSelected) so it cannot pull alpha back down after this fade-in.
                DOTween.Kill( CharSelectCanvas , false );
                CharSelectCanvas.DOFade( 1.0f , 0.5f );
                CharSelectCanvas.blocksRaycasts = true;
                CharSelectCanvas.interactable = true;

                // Slots saved with class -1 are left untouched. For each filled slot the temporary
                // index and class drive UpdateCharacterModelSlot, e.g. CHARACTER3_Class = 3 gives
                // index 0 and class 0.
                for( int i = 0 ; i < 3 ; i++ )
                {
                        int savedClass = PlayerPrefs.GetInt( "CHARACTER" + ( i == 0 ? 3 : i ) + "_Class" , -1 );
                        if( savedClass != -1 )
                        {
                                characterIndex = i;
                                currentClassSelectedInCreation = savedClass == 3 ? 0 : savedClass;
                                UpdateCharacterModelSlot();
                        }
                }
                // Clears the temporary values used by the loop so a later choseClass or StartGame
                // does not act on the last filled slot.
                characterIndex = 0;
                currentClassSelectedInCreation = 0;

        }

        public void BackToMain( )
        {
                // Raycasts are cut only after the fade completes, while the main canvas regains
                // input only after its own fade-in ends.
                CharSelect.GetComponent<CanvasGroup>().DOFade( 0 , 0.5f ).OnComplete( ( ) =>
                {
                        CharSelectCanvas.blocksRaycasts = false;
                        CharSelectCanvas.interactable = false;
                } );
                MainCanvas.DOFade( 1.0f , 0.5f ).OnComplete( ( ) =>
                {
                        MainCanvas.blocksRaycasts = true;
                        MainCanvas.interactable = true;
                } );
        }
        public void PlayAnimations()
        {
                smoke.SetTrigger( "playAnim" );
                coins.SetTrigger( "playAnim" );
                medalAnim.SetBool( "playAnim" , true );
                lightCanvas.DOFade( 0.7f , 1.5f ).OnComplete( ( ) =>
                {
                        lightCanvas.DOFade( 0 , 0.5f );
                } );
                // After the button strip slides in, the three social buttons pop in one after
                // another, 0.3 s each, so socialButtons needs at least three entries.
                buttonHolder.DOAnchorPos( new Vector2( 0 , 0 ) , 0.5f , false ).OnComplete( ( ) =>
                {
                        socialButtons[0].transform.DOScale( Vector3.one , 0.3f ).OnComplete( ( ) =>
                        {
                                socialButtons[1].transform.DOScale( Vector3.one , 0.3f ).OnComplete( ( ) =>
                                        {
                                                socialButtons[2].transform.DOScale( Vector3.one , 0.3f );
                                        } );
                        } );
                } );
        }
        /// <summary>
        /// Every class icon is shrunk to 0.7, then the selected one grows to full size. It grows
        /// only if the Toggle on its first child is on, and only then is ClassText set to that
        /// object's name.
        /// </summary>
        public void classClicked( int selected )
        {
                currentClassSelectedInCreation = selected;
                classGlow.SetTrigger( "Pressed" );
                classBackGlow.anchoredPosition = classes[selected].anchoredPosition;
                foreach( RectTransform r in classes )
                {
                        r.transform.localScale = new Vector3( 0.7f , 0.7f , 0.7f );
                }
                // Kills earlier tweens on this icon so an older scale tween does not override the
                // reset to 0.7 or the new grow.
                DOTween.Kill( classes[selected] , false );
                if( classes[selected].gameObject.transform.GetChild( 0 ).GetComponent<Toggle>().isOn )
                {
                        classes[selected].DOScale( new Vector3( 1.0f , 1.0f , 1.0f ) , 0.5f );
                        ClassText.text = classes[selected].gameObject.name;
                }

        }
        /// <summary>
        /// Switches back from the class screen to the slot screen, marks the current slot's model
        /// white (occupied), and activates only the model whose index equals the chosen class.
        /// </summary>
        void UpdateCharacterModelSlot( )
        {
                ClassSelectCanvas.DOFade( 0.0f , 0.5f ).OnComplete( ( ) =>
                 {
                         ClassSelectCanvas.blocksRaycasts = false;
                         ClassSelectCanvas.interactable = false;
                 } );
                DOTween.Kill( CharSelectCanvas , false );
                CharSelectCanvas.DOFade( 1f , 0.5f );
                CharSelectCanvas.blocksRaycasts = true;
                CharSelectCanvas.interactable = true;
                CharacterModels[characterIndex].color = Color.white;
                // If the class index is not below the array length, every model in that slot is
                // hidden and classesInSlots keeps its old value.
                if( characterIndex == 1 )
                {
                        for( int i = 0 ; i < CharactersSlot1.Length ; i++ )
                        {
                                if( currentClassSelectedInCreation == ( i ) )
                                {
                                        classesInSlots[1] = ( i );
                                        CharactersSlot1[i].SetActive( true );
                                }
                                else
                                {
                                        CharactersSlot1[i].SetActive( false );
                                }
                        }
                }
                if( characterIndex == 0 )
                {
                        for( int i = 0 ; i < CharactersSlot2.Length ; i++ )
                        {
                                if( currentClassSelectedInCreation == ( i ) )
                                {
                                        classesInSlots[0] = ( i );
                                        CharactersSlot2[i].SetActive( true );
                                }
                                else
                                {
                                        CharactersSlot2[i].SetActive( false );
                                }
                        }
                }
                if( characterIndex == 2 )
                {
                        for( int i = 0 ; i < CharactersSlot3.Length ; i++ )
                        {
                                if( currentClassSelectedInCreation == ( i ) )
                                {
                                        classesInSlots[2] = ( i );
                                        CharactersSlot3[i].SetActive( true );
                                }
                                else
                                {
                                        CharactersSlot3[i].SetActive( false );
                                }
                        }
                }
        }
        /// <summary>
        /// Order matters. The model must turn white before CharacterSelected runs, so that it takes
        /// the occupied branch and shows the banner and Play button.
        /// </summary>
        public void choseClass( )
        {
                UpdateCharacterModelSlot();
                // Example: class 0 in UI slot 0 is saved as CHARACTER3_Class = 3, and class 2 in
                // UI slot 1 as CHARACTER1_Class = 2.
                PlayerPrefsElite.SetInt( "CHARACTER" + ( characterIndex == 0 ? 3 : characterIndex ) + "_Class" , ( currentClassSelectedInCreation == 0 ? 3 : currentClassSelectedInCreation) );
                CharacterSelected( characterIndex );
        }

        public void BackFromClass( )
        {
                ClassSelectCanvas.DOFade(0,0.5f).OnComplete(( )=> {
                        ClassSelectCanvas.blocksRaycasts = false;
                        ClassSelectCanvas.interactable = false;
                });
                // Same kill-then-fade order as PlayPressed, so the slot screen is not left faded
                // out by an unfinished tween.
                DOTween.Kill( CharSelectCanvas , false );
                CharSelectCanvas.DOFade( 1f , 0.5f );
                CharSelectCanvas.blocksRaycasts = true;
                CharSelectCanvas.interactable = true;
        }

        public void StartGame( )
        {
                // Passes the save number, not the UI index, so UI slot 0 starts save 3.
                GetComponent<MainMenu>().InitialSetUp( characterIndex == 0 ? 3 : characterIndex );
        }

        public void ConfirmedDeleteCharacter( int i )
        {
                LevelTexts[i].text = "level 1";
                nameField[i].text = "enter name";
                // Saves the placeholder "enter name" as the stored name, so Start will show that
                // text for this slot.
                SaveTheNameEntered( i );
                nameField[i].enabled = false;
                // Class -1 is the empty marker that PlayPressed skips when rebuilding models.
                PlayerPrefsElite.SetInt( "CHARACTER" + ( i == 0 ? 3 : i ) + "_Class" , -1 );
                PlayerPrefsElite.SetInt( "CHARACTER" + ( i == 0 ? 3 : i ) + "_Level" , 1 );
                for( int j = 0 ; j < 3 ; j++ )
                {
                        ClassBanners[j].SetActive( false );
                }
                PlayButton.GetComponent<Button>().interactable = false;
                MSGSystem._instance.DisplayMSG( "Character has been Deleted!" , 2.2f , Color.red );
                DOTween.Kill( glowHolder.GetComponent<CanvasGroup>() , false );
                glowHolder.GetComponent<CanvasGroup>().alpha = 0;
                for( int j = 0 ; j < rockPillars.Length ; j++ )
                {
                        DOTween.Kill( rockPillars[j] , false );
                        DOTween.Kill( characterStats[j] , false );
                        rockPillars[j].DOAnchorPos( new Vector2( rockPillars[j].anchoredPosition.x , -60 ) , 0.5f , false );
                        characterStats[j].DOAnchorPos( new Vector2( 0 , 60 ) , 0.5f , false );
                }
                // Black drops the red channel below 0.5, so the next CharacterSelected on this
                // slot opens the class picker.
                CharacterModels[i].color = Color.black;
                GetComponent<MainMenu>().ClearCharacterSlot(i == 0 ? 3 : i);
        }

        public void CharacterDelete( int i )
        {
                // The popup gets this object and the method name "ConfirmedDeleteCharacter" with
                // the slot index, so that method's name must match this string.
                YesNoPopUp._instance.CreatePopUp("Are you sure you want to delete this character? All progress will be lost!",gameObject , "ConfirmedDeleteCharacter" , i);
        }

        /// <summary>
        /// For an occupied slot this raises its pillar and stats and shows its banner and glow. For
        /// an empty slot it preselects class 1 and swaps to the class picker.
        /// </summary>
        public void CharacterSelected( int i )
        {

                characterIndex = i;
                if( CharacterModels[i].color.r > 0.5f )
                {
                        nameField[i].enabled = true;

                        for( int j = 0 ; j < 3 ; j++ )
                        {
                                ClassBanners[j].SetActive( false );
                        }
                        // Relies on classesInSlots having been filled by UpdateCharacterModelSlot
                        // for this slot, through PlayPressed or choseClass.
                        ClassBanners[classesInSlots[characterIndex]].SetActive( true );
                        PlayButton.GetComponent<Button>().interactable = true;
                        DOTween.Kill( glowHolder.GetComponent<CanvasGroup>() , false );
                        glowHolder.GetComponent<CanvasGroup>().alpha = 0;
                        // All pillars drop to y -60 and all stats to y 60 before the chosen one
                        // rises, and characterStats is indexed alongside rockPillars, so it must
                        // be at least as long.
                        for( int j = 0 ; j < rockPillars.Length ; j++ )
                        {
                                DOTween.Kill( rockPillars[j] , false );
                                DOTween.Kill( characterStats[j] , false );
                                rockPillars[j].DOAnchorPos( new Vector2( rockPillars[j].anchoredPosition.x , -60 ) , 0.5f , false );
                                characterStats[j].DOAnchorPos( new Vector2( 0 , 60 ) , 0.5f , false );
                        }
                        rockPillars[i].DOAnchorPos( new Vector2( rockPillars[i].anchoredPosition.x , 213 ) , 0.5f , false );
                        characterStats[i].DOAnchorPos( new Vector2( 0 , 150 ) , 0.5f , false );

                        // The glow is lined up with the x of the chosen pillar's parent, not the
                        // pillar itself.
                        glowHolder.anchoredPosition = new Vector2( rockPillars[i].transform.parent.GetComponent<RectTransform>().anchoredPosition.x , 0 );
                        glowHolder.GetComponent<CanvasGroup>().DOFade( 1 , 0.5f );
                        // Alpha is reset to 0 first, so each selection replays the fade up to 0.3
                        // inner and 0.15 outer.
                        innerGlow.color = new Vector4( 1 , 1 , 1 , 0 );
                        outerGlow.color = new Vector4( 1 , 1 , 1 , 0 );
                        innerGlow.DOFade( 0.3f , 1 );
                        outerGlow.DOFade( 0.15f , 1 );
                }
                else
                {
                        PlayButton.GetComponent<Button>().interactable = false;
                        // Makes class 1 the default highlighted choice each time an empty slot is
                        // opened.
                        classClicked( 1 );

                        CharSelectCanvas.DOFade( 0.0f , 0.5f ).OnComplete( ( ) =>
                        {
                                CharSelectCanvas.blocksRaycasts = false;
                                CharSelectCanvas.interactable = false;
                        } );
                        DOTween.Kill( ClassSelectCanvas , false );
                        ClassSelectCanvas.DOFade( 1.0f , 0.5f );
                        ClassSelectCanvas.blocksRaycasts = true;
                        ClassSelectCanvas.interactable = true;
                }
        }

        public void PurchaseClicked( int i )
        {
                // Only indices 0 and 1 start a purchase; any other value does nothing.
                if( i == 0 )
                {
                        InAppPurchases.buyItem( "com.valmeria.hcsave1" );
                }
                else if( i == 1 )
                {
                        InAppPurchases.buyItem( "com.valmeria.hcsave2" );
                }
        }

        public void PurchesedSlot( int i )
        {
                // Stores the key for save slot i + 1, matching the key Start checks for
                // PurchaseSlots[i].
                PlayerPrefsElite.SetInt( "PurchasedSaveSlot" + ( i + 1 ) , 1 );
                PurchaseSlots[i].SetActive( false );
                MSGSystem._instance.DisplayMSG( "Purchased Character Slot!" , 3 , Color.green );
        }

}
