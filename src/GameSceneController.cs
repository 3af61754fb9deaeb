/*
 * Runs the game scene's UI as a small state machine in which exactly one CustomUIPanel is tracked
 * in currentPanel, and ActivatePanel is the single path that swaps it. The swap is either instant
 * or a DOTween sequence that slides the old panel out by its anchors and then slides the new one
 * in. Start fetches ads, shows a banner and calls InitializeUI, which picks the menu or the HUD as
 * the first panel from FadeScreenManager.playAutomatically and applies the GamePreferences
 * toggles. Button handlers play a click sound, show ads and hand gameplay to GameManager, while
 * UpdateScoreText, UpdateLivesText and UpdateGameOverPanel let gameplay code push values into the
 * panels. The file also holds a pooled-object toggle, the full-screen fade image and a persistent
 * FadeScreenManager that fades in after each scene load and fades out before loading the next.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Heyzap;

/// <summary>
/// This class is similar to a Finite State Machine script. It holds all the panels, display the UI and
/// controls the panels transitions.
/// For example, if you want to go from/to a panel (settings, main menu for example) you should use the
/// functions provided by this class.
/// </summary>
public class GameSceneController : MonoBehaviour
{
    // a reference to the current panel that we are at
    public CustomUIPanel currentPanel;

    /// <summary>
    /// This script behaves like a singleton
    /// </summary>
    public static GameSceneController singleton { get; private set; }

    [Space(25)]
    [Header("MAIN MENU PANEL")]
    // a reference to the main menu panel
    public CustomUIPanel mainMenuPanel;
    // a reference to the rate button
    public Button rateButton;

    // a reference to the more games section
    public Button moreGamesButton;

    [Space(25)]
    [Header("SETTINGS PANEL")]
    // a reference to the settings panel
    public CustomUIPanel settingsPanel;
    // a reference to the music toggle 
    public Toggle musicToggle;

    /// <summary>
    /// The rect transform of the contact us section
    /// It is the container that you should use to enable or disable the contact us section.
    /// </summary>
    public RectTransform contactUsHolder;
    /// <summary>
    /// Text of the contact email
    /// </summary>
    public Text contactUsText;

    // a reference to the statistics section in the settings panel
    public RectTransform numberOfGamesPlayedHolder;
    /// <summary>
    /// Filled once in InitializeUI from SaveSystemManager.GetNumberOfGamesPlayed and not refreshed
    /// elsewhere in this class, so it shows the count as it was at scene start.
    /// </summary>
    public Text numberOfGamesPlayedText;
    

    /// <summary>
    /// A plain RectTransform rather than a CustomUIPanel, so it is shown and hidden directly
    /// through SetTutorialPanel and never takes part in ActivatePanel transitions or in
    /// currentPanel.
    /// </summary>
    [Header("TUTORIAL")]
    public RectTransform tutorialPanel;

    [Space(25)]
    [Header("GAME HUD PANEL")]
    // a reference to the game hud panel
    public CustomUIPanel gameHUDPanel;
    // a reference to the lives text
    public Text livesText;
    // a reference to the score text
    public Text scoreText;

    [Space(25)]
    [Header("GAME OVER PANEL")]
    // a reference to the game over panel
    public CustomUIPanel gameOverPanel;
    // a reference to the score obtained text
    public Text scoreObtainedText;
    // a reference to the highscore text
    public Text highScoreText;
    // a reference to the new highscore text
    public RectTransform newHighscoreText;

    // a referece to the continue button
    public Button continueButton;
    /// <summary>
    /// When letUserChooseTheSamePanel is false, ActivatePanel returns at once if asked for
    /// currentPanel; when true, the same panel runs the full slide-out and slide-in. Setting
    /// enablePanelsTransitions to false makes every switch instant.
    /// </summary>
    [Space(25)]
    [Header("OTHER SETTINGS")]
    /// <summary>
    /// Should we let the user to choose the same panel at which he/she is
    /// or is it better to disable the action if it is already on the current panel
    /// </summary>
    public bool letUserChooseTheSamePanel = false;

    /// <summary>
    /// Whether or not use the panel transitions for changing from one panel to another
    /// </summary>
    public bool enablePanelsTransitions = true;

    /// <summary>
    /// Keeps the first instance as the singleton and destroys the whole GameObject of any later one
    /// at once. After this object is destroyed on a scene reload, the stale static reference
    /// compares equal to null through Unity's overloaded equality, so the next scene's instance
    /// takes over.
    /// </summary>
    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }

    }

    
    // Use this for initialization
    void Start()
    {
        // Keeps the device screen from dimming while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // prepare the ads and show the banner
        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
        // Position takes a string; "top" docks the banner along the upper edge of the screen.
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "top" });

        // timeScale persists across scene loads in Unity, so it is restored to normal speed here
        // before any gameplay starts; the panel and fade tweens ignore it anyway.
        Time.timeScale = 1f;
        
        // InitializeUI must run before any ActivatePanel call, because it sets currentPanel, and
        // ActivatePanel reads currentPanel.transitionType and its container.
        InitializeUI();

        if (SoundManager.singleton != null)
        {
          SoundManager.singleton.PlayBackgroundMusic(SoundManager.singleton.menuBackgroundMusic);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    /// <summary>
    /// Initializes all the panels (activate and deactivate panels in the beginning of the scene)
    /// </summary>
    public void InitializeUI()
    {
        // activate all the necessary panels depending on the level of the game preferences

        if (FadeScreenManager.singleton != null)
        {
            // FadeIntoScene sets playAutomatically when a scene switch is requested, so a scene
            // entered that way opens directly on the HUD with the menu hidden.
            if (FadeScreenManager.singleton.playAutomatically)
            {
                // activate the game hud panel and deactivate main menu panel
                gameHUDPanel.panelContainer.gameObject.SetActive(true);
                mainMenuPanel.panelContainer.gameObject.SetActive(false);

                // set the current active panel to be the game hud
                currentPanel = gameHUDPanel;

            }
            else
            {
                gameHUDPanel.panelContainer.gameObject.SetActive(false);
                mainMenuPanel.panelContainer.gameObject.SetActive(true);
                // set the current active panel to be the main menu
                currentPanel = mainMenuPanel;
            }
        }
        else
        {
            // Without a FadeScreenManager, for example when the scene is opened directly, the menu
            // is always the starting panel.
            currentPanel = mainMenuPanel;
            gameHUDPanel.panelContainer.gameObject.SetActive(false);
            mainMenuPanel.panelContainer.gameObject.SetActive(true);
        }


        // disable the settings panel and the gameover panel
        settingsPanel.panelContainer.gameObject.SetActive(false);
        // Settings and game-over always start hidden, so exactly one of menu or HUD is visible and
        // it matches currentPanel.
        gameOverPanel.panelContainer.gameObject.SetActive(false);
        // disable the tutorial panel
        SetTutorialPanel(false);



        // Each GamePreferences flag shows or hides its element. With no GamePreferences, every
        // element keeps the active state it has in the scene.
        if (GamePreferences.singleton != null)
        {
            if (rateButton != null)
            {
                this.rateButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_RATE_BUTTON);
            }
            else
            {
                Debug.LogError("Rate button is null. Please set it in the inspector.");
            }

            if (moreGamesButton != null)
            {
                this.moreGamesButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_MORE_GAMES_BUTTON);
            }
            else
            {
                Debug.LogError("More games button is null. Please set it in the inspector");
            }

            // update the settings panel
            if (contactUsHolder != null)
            {
                contactUsHolder.gameObject.SetActive(GamePreferences.singleton.ENABLE_SETTINGS_CONTACT_SECTION);

                if (contactUsText != null)
                {
                    contactUsText.text = GamePreferences.singleton.SETTINGS_CONTACT_EMAIL;
                }
                else
                {
                    Debug.LogError("Contact us email text is null. Set it in inspector.");
                }
            }
            else
            {
                Debug.LogError("Contact email rect transform is null. Please set it in the inspector");
            }


            Debug.Log("You have set the game preferences. We will set the UI based on them.");

            if (numberOfGamesPlayedHolder != null)
            {
                this.numberOfGamesPlayedHolder.gameObject.SetActive(GamePreferences.singleton.ENABLE_GAMES_PLAYED_SECTION);
            }
            else
            {
                Debug.LogError("Number of games played text is null. Please set it in the inspector.");
            }


        }
        else
        {
            Debug.LogWarning("We have tried to initialize the user interfaces based on your preferences, but you didn't start from the splash scene or you didn't create a GamePreferences.\nWe will use default settings.");
        }


        // Runs whether or not GamePreferences exists; if the holder was hidden above, the text is
        // still filled but not visible.
        if (numberOfGamesPlayedText != null)
        {
            numberOfGamesPlayedText.text = "Games played: " + SaveSystemManager.GetNumberOfGamesPlayed().ToString();
        }

        if (SoundManager.singleton != null)
        {
            // Setting isOn from code raises the Toggle's onValueChanged event in Unity UI, so a
            // listener such as UIToggle_SetMusicState receives the stored value right back.
            musicToggle.isOn = SoundManager.singleton.musicState;
        }
    }


    public void UpdateLivesText(int numberOfLives)
    {
        // For example, 3 lives gives "Lives: 3".
        livesText.text = "Lives: " + numberOfLives.ToString();
    }


    public void UpdateScoreText(int score)
    {
        // The score is shown as the bare number, with no label.
        scoreText.text = score.ToString();
    }

    public void SetTutorialPanel(bool isTutorialOn)
    {
        // InitializeUI calls this with false, so tutorialPanel must be assigned before the scene
        // starts.
        tutorialPanel.gameObject.SetActive(isTutorialOn);
    }
    /// <summary>
    /// Displays the game over screen from the hud screen based on the parameters
    /// </summary>
    /// <param name="scoreObtained"></param>
    /// <param name="highscore"></param>
    /// <param name="newHighscore"></param>
    public void UpdateGameOverPanel(int scoreObtained, int highscore, bool newHighscore)
    {
        // show the rewarded ad if it is available
        if (HZIncentivizedAd.IsAvailable())
        {
            // The rewarded ad is shown as soon as the game-over panel is requested, before the
            // texts below are filled and before the panel slides in.
            HZIncentivizedAd.Show();
        }

        scoreObtainedText.text = scoreObtained.ToString();
        highScoreText.text = highscore.ToString();
        // The "new highscore" marker shows only when the caller passes true; the two numbers are
        // displayed as given, with no comparison made here.
        newHighscoreText.gameObject.SetActive(newHighscore);

        // check the internet connection to be able to show the rate button and continue button (continue button shows an end of level ad).
        bool internetConnection = Utilities.CheckIfInternetConnection();
        // Utilities treats any reachability other than NotReachable as online, so a device on a
        // local network without internet access still counts as connected.
        this.continueButton.interactable = internetConnection;
        this.rateButton.interactable = internetConnection;

        // Allows only one continue per game: once GameManager.continuedGame is true, the button
        // cannot be pressed.
        this.continueButton.interactable = internetConnection && !GameManager.singleton.continuedGame;

        // activate rate button and continue button based on preferences
        if (GamePreferences.singleton != null)
        {
            // The continue button is visible only when end-of-level ads are enabled and the game
            // has not already been continued.
            this.continueButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_END_OF_LEVEL_UNITY_ADS && !GameManager.singleton.continuedGame);
            this.rateButton.gameObject.SetActive(GamePreferences.singleton.ENABLE_RATE_BUTTON);
        }
        else
        {
            Debug.LogError("We couldn't find the GamePreferences. Either you didn't start from the SplashScene, where it initializes, either you didn't create one.\nWe will use our default values.");

            // deactivate the continue button
            continueButton.gameObject.SetActive(false);
        }


        // Slides from whatever panel is current, normally the HUD, to the game-over panel using
        // both panels' transition settings.
        ActivatePanel(gameOverPanel);
    }

    /// <summary>
    /// Activates the game HUD panel
    /// </summary>
    public void ActivateGameHudPanel()
    {
        // Goes through ActivatePanel, so a call while the HUD is already current does nothing
        // unless letUserChooseTheSamePanel is set.
        ActivatePanel(gameHUDPanel);
    }

    /// <summary>
    /// Toggles the music
    /// </summary>
    public void UIToggle_SetMusicState()
    {
        if (SoundManager.singleton != null)
        {
            // Passes the toggle's new value on; at the next scene start InitializeUI copies
            // SoundManager.musicState back into the toggle.
            SoundManager.singleton.UpdateMusicState(musicToggle.isOn);
        }
        else
        {
            Debug.LogWarning("We have tried to set the sound state but the sound manager is null.");
        }
    }

    /// <summary>
    /// Triggers the rating of the game
    /// </summary>
    public void UIButton_Rate()
    {
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }

        // With GamePreferences the link comes from its settings; otherwise the GameSettings
        // constant is used, so the button always opens a link.
        if (GamePreferences.singleton != null)
        {
            // rate the app
            Application.OpenURL(GamePreferences.singleton.URL_ANDROID_GAME);
        }
        else
        {
            Debug.LogError("You don't have the game preferences singleton in this scene. Please make sure that you start from the SplashScene. We will use the default settings from GameSettings class.");
            Application.OpenURL(GameSettings.URL_ANDROID_GAME);
        }
    }


    /// <summary>
    /// Opens the url which redirects you to the more games page
    /// </summary>
    public void UIButton_MoreGames()
    {
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }

        if (GamePreferences.singleton != null)
        {
            Application.OpenURL(GamePreferences.singleton.URL_ANDROID_MORE_GAMES);
        }
        else
        {
            Debug.LogError("You don't have the game preferences singleton in this scene. Please make sure that you start from the SplashScene. We will use the default settings from GameSettings class.");
            Application.OpenURL(GameSettings.URL_ANDROID_MORE_GAMES);
        }
    }

    /// <summary>
    /// Start or resumes the game
    /// </summary>
    public void UIButton_PlayButton()
    {
        // An interstitial is requested on every press of Play before the game starts.
        // StartGame(false) is the manual start, while FadeScreenManager passes true for automatic
        // starts.
        HZInterstitialAd.Show();

        // trigger the game manager
        GameManager.singleton.StartGame(false);

        // play click sound
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
    }

    /// <summary>
    /// Goes back to the menu screen. 
    /// </summary>
    public void UIButton_HomeButton()
    {
        // An interstitial is requested before GameManager takes the player back to the home
        // screen.
        HZInterstitialAd.Show();
        GameManager.singleton.GoToHomeScreen();

    }
    /// <summary>
    /// Retry the level
    /// </summary>
    public void UIButton_RetryButton()
    {
        // The same interstitial request precedes every retry.
        HZInterstitialAd.Show();
        GameManager.singleton.RetryGame();
    }


    /// <summary>
    /// Continues the game if the player wants to continue
    /// This function shows the rewarded ad if it is available
    /// </summary>
    public void UIButton_ContinueButton()
    {
        // The rewarded ad is shown only when the SDK reports one is ready; otherwise the press
        // produces only the click sound.
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
     
        Debug.LogError("You have tried to show an ad without the AdsManager in scene.");

        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    /// <summary>
    /// Activates the settings panel
    /// </summary>
    public void UIButton_GoToSettings()
    {
        // go to settings panel
        ActivatePanel(settingsPanel);

        // The click sound plays even when ActivatePanel ignored the request because settings was
        // already current.
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    /// <summary>
    /// Activates the main menu panel
    /// </summary>
    public void UIButton_GoToMainMenuPanel()
    {
        // With letUserChooseTheSamePanel false, a press while already on the menu only plays the
        // click sound.
        ActivatePanel(mainMenuPanel);


        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.buttonClickSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    /// <summary>
    /// Disables the tutorial
    /// </summary>
    public void UIButton_SetTutorialOff()
    {
        // Turning the tutorial off is delegated to GameManager; SetTutorialPanel above only
        // changes what is shown.
        GameManager.singleton.SetTutorialOff();
    }


    private void Update()
    {
        // GetKey is true on every frame the key is held. On Android the back button maps to
        // Escape, so it quits the app.
        if (Input.GetKey(KeyCode.Escape))
        {
            // quit the game
            Application.Quit();
        }
    }




    /// <summary>
    /// This function displays a panel container taking into account the transition settings
    /// set in the inspector for the next panel and the current panel variables
    /// </summary>
    /// <param name="nextPanel">The panel container that you want to display next</param>
    public void ActivatePanel(CustomUIPanel nextPanel)
    {
        // check whether the user is trying to go to the panel at which is right now
        if (!letUserChooseTheSamePanel && currentPanel == nextPanel)
        {
            // Returns before any tween is built, so repeated taps on the current panel are
            // ignored.
            return;
        }
        // A missing container logs and aborts, leaving currentPanel and all panels unchanged.
        if (nextPanel.panelContainer == null)
        {
            Debug.LogError("You didn't set the panel that you want to go to. Set it in inspector (Settings Panel, Main Menu Panel or Level Select Panel");
            return;
        }

        // check whether the user want to use the panel transitions when changing from one panel to another
        if (enablePanelsTransitions)
        {
            // calculate the anchors of transitions depending on the animations types set in the inspector (next panel and current panel)

            Vector2 nextPanel_anchorMinOutOfScreen = Vector2.one;
            Vector2 nextPanel_anchorMaxOutOfScreen = Vector2.one;

            // The off-screen anchors are the full-screen anchors (0,0)-(1,1) shifted by one screen
            // toward the side the panel enters from. For example, FROM_UP_TO_DOWN gives min (0,1)
            // and max (1,2), exactly one screen height above. Vector2.one for both is left for any
            // type not listed.
            switch (nextPanel.transitionType)
            {
                case TransitionType.FROM_DOWN_TO_UP:
                    // set the min-max anchors out of the screen depending on where the panel is
                    nextPanel_anchorMinOutOfScreen = new Vector2(0.0f, -1.0f);
                    nextPanel_anchorMaxOutOfScreen = new Vector2(1.0f, 0.0f);
                    break;
                case TransitionType.FROM_UP_TO_DOWN:
                    // set the min-max anchors out of the screen depending on where the panel is
                    nextPanel_anchorMinOutOfScreen = new Vector2(0.0f, 1.0f);
                    nextPanel_anchorMaxOutOfScreen = new Vector2(1.0f, 2.0f);
                    break;
                case TransitionType.FROM_LEFT_TO_RIGHT:
                    // set the min-max anchors out of the screen depending on where the panel is
                    nextPanel_anchorMinOutOfScreen = new Vector2(-1.0f, 0.0f);
                    nextPanel_anchorMaxOutOfScreen = new Vector2(0.0f, 1.0f);
                    break;

                case TransitionType.FROM_RIGHT_TO_LEFT:
                    // set the min-max anchors out of the screen depending on where the panel is
                    nextPanel_anchorMinOutOfScreen = new Vector2(1.0f, 0.0f);
                    nextPanel_anchorMaxOutOfScreen = new Vector2(2.0f, 1.0f);
                    break;
            }

            Vector2 currentPanel_anchorMinOutOfscreen = Vector2.one;
            Vector2 currentPanel_anchorMaxOutOfscreen = Vector2.one;

            // The current panel leaves toward the same side its type names for entering. For
            // example, a FROM_RIGHT_TO_LEFT panel slides out to anchors (1,0)-(2,1), one screen
            // width to the right.
            switch (currentPanel.transitionType)
            {
                case TransitionType.FROM_DOWN_TO_UP:
                    // set the min-max anchors out of the screen depending on where the panel is
                    currentPanel_anchorMinOutOfscreen = new Vector2(0.0f, -1.0f);
                    currentPanel_anchorMaxOutOfscreen = new Vector2(1.0f, 0.0f);
                    break;
                case TransitionType.FROM_UP_TO_DOWN:
                    // set the min-max anchors out of the screen depending on where the panel is
                    currentPanel_anchorMinOutOfscreen = new Vector2(0.0f, 1.0f);
                    currentPanel_anchorMaxOutOfscreen = new Vector2(1.0f, 2.0f);
                    break;
                case TransitionType.FROM_LEFT_TO_RIGHT:
                    // set the min-max anchors out of the screen depending on where the panel is
                    currentPanel_anchorMinOutOfscreen = new Vector2(-1.0f, 0.0f);
                    currentPanel_anchorMaxOutOfscreen = new Vector2(0.0f, 1.0f);
                    break;

                case TransitionType.FROM_RIGHT_TO_LEFT:
                    // set the min-max anchors out of the screen depending on where the panel is
                    currentPanel_anchorMinOutOfscreen = new Vector2(1.0f, 0.0f);
                    currentPanel_anchorMaxOutOfscreen = new Vector2(2.0f, 1.0f);
                    break;
            }

            // animate panel transition (to the out of screen anchors)
            Sequence deactivate_currentPanel_and_activateNextPanel = DOTween.Sequence();
            // update the transitions regardless of the game speed
            deactivate_currentPanel_and_activateNextPanel.SetUpdate(true);
            // animate the current panel to its out of screen anchors then activate the next panel
            deactivate_currentPanel_and_activateNextPanel.Append(currentPanel.panelContainer.DOAnchorMax(currentPanel_anchorMaxOutOfscreen, currentPanel.transitionDuration).SetEase(currentPanel.transitionEase));
            // Join runs the anchorMin tween alongside anchorMax, and its OnComplete marks the
            // midpoint. At that point the next panel is snapped off-screen, the active objects are
            // swapped and currentPanel is updated, so until then currentPanel still names the
            // outgoing panel.
            deactivate_currentPanel_and_activateNextPanel.Join(currentPanel.panelContainer.DOAnchorMin(currentPanel_anchorMinOutOfscreen, currentPanel.transitionDuration).SetEase(currentPanel.transitionEase).OnComplete(() =>
            {
                // place the next panel at its out of screen anchors so that it can be animated into the screen
                nextPanel.panelContainer.anchorMax = nextPanel_anchorMaxOutOfScreen;
                nextPanel.panelContainer.anchorMin = nextPanel_anchorMinOutOfScreen;

                // deactivate the current panel
                currentPanel.panelContainer.gameObject.SetActive(false);
                // activate the next panel
                nextPanel.panelContainer.gameObject.SetActive(true);

                // update the current panel variable
                currentPanel = nextPanel;

            }));
            // Appended after the first pair, so the new panel slides to full-screen anchors
            // (0,0)-(1,1) only once the old one has left. The total time is the sum of both
            // durations: with the defaults, 1 + 1 = 2 seconds.
            deactivate_currentPanel_and_activateNextPanel.Append(nextPanel.panelContainer.DOAnchorMax(Vector2.one, nextPanel.transitionDuration).SetEase(nextPanel.transitionEase));
            deactivate_currentPanel_and_activateNextPanel.Join(nextPanel.panelContainer.DOAnchorMin(Vector2.zero, nextPanel.transitionDuration).SetEase(nextPanel.transitionEase));
        }
        else
        {
            //  deactivate the current panel
            currentPanel.panelContainer.gameObject.SetActive(false);
            // activate the next panel
            nextPanel.panelContainer.gameObject.SetActive(true);
            // update the current panel variable
            currentPanel = nextPanel;
        }
    }
}

/// <summary>
/// A custom UI panel container.
/// </summary>
[System.Serializable]
public class CustomUIPanel
{
    /// <summary>
    /// ActivatePanel animates only the anchors and rests the panel at (0,0)-(1,1), so the
    /// container's offsets decide its final margins.
    /// </summary>
    public RectTransform panelContainer;
    /// <summary>
    /// Duration in seconds of this panel's slide, used both when it enters and when it leaves.
    /// </summary>
    public float transitionDuration = 1.0f;
    public Ease transitionEase = Ease.OutBounce;
    /// <summary>
    /// One value sets both directions: the panel enters from this side and leaves toward the same
    /// side.
    /// </summary>
    public TransitionType transitionType = TransitionType.FROM_UP_TO_DOWN;
}

/// <summary>
/// A pool object
/// </summary>
public class PoolObject : MonoBehaviour
{
    /// <summary>
    /// Whether or not this object is active and is not in the pool
    /// </summary>
    public bool active = false;


    /// <summary>
    /// Keeps the active flag and the GameObject's active state in step; changing either one
    /// directly breaks that pairing.
    /// </summary>
    public void DisablePoolObject()
    {
        active = false;
        this.gameObject.SetActive(false);
    }

    public void ActivatePoolObject()
    {
        active = true;
        this.gameObject.SetActive(true);
    }
}


/// <summary>
/// A simple image UI (rect transfom and image) with settings that help transition scenes
/// It is recommended to have only one fade image in the entire game.
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeImageUI : MonoBehaviour
{
    [HideInInspector]
    public Image imageUI;
    [HideInInspector]
    public RectTransform rectransfromReference;

    /// <summary>
    /// Caches the components in Awake, which Unity runs during Instantiate for an active prefab, so
    /// they are ready when EnableFadeImageUI is called right after.
    /// </summary>
    private void Awake()
    {
        imageUI = GetComponent<Image>();
        rectransfromReference = GetComponent<RectTransform>();
    }

      
    /// <summary>
    /// Enables the fade image
    /// </summary>
    /// <param name="color"></param>
    /// <param name="parent"></param>
    public void EnableFadeImageUI(Color color, Transform parent)
    {
        // set color
        this.imageUI.color = color;

        // set parent
        transform.SetParent(parent, true);
        // SetParent with worldPositionStays true can carry over a scale from the canvas, so the
        // scale is reset. SetAsLastSibling makes the image draw over every other child of the
        // canvas.
        transform.localScale = Vector3.one;
        transform.SetAsLastSibling();

        // also reset transform because the canvas could mess up with its position
        rectransfromReference.anchoredPosition3D = Vector3.zero;
        // Anchors (0,0)-(1,1) with zero offsets make the image cover the whole canvas at any
        // resolution.
        rectransfromReference.anchorMin = Vector3.zero;
        rectransfromReference.anchorMax = Vector3.one;
        rectransfromReference.offsetMin = Vector2.zero;
        rectransfromReference.offsetMax = Vector2.zero;
    }
    public void SetImageOn()
    {
        gameObject.SetActive(true);
    }

    public void SetImageOff()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// Persists across scenes and owns the fade overlay: it fades in after every load through
/// sceneLoaded, fades out before loads requested through FadeIntoScene, and carries the
/// playAutomatically flag between scenes.
/// </summary>
public class FadeScreenManager : MonoBehaviour
{

    /// <summary>
    /// Returns the singleton of the script.
    /// If there is an copy in the hierarchy, it will be destroyed
    /// </summary>
    public static FadeScreenManager singleton
    {
        get; private set;
    }
    /// <summary>
    /// The first instance survives scene loads. A later instance removes only this component, not
    /// its GameObject.
    /// </summary>
    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(this);
        }

        // Starts false, so the first scene opens on the menu unless FadeIntoScene later asks for
        // an automatic start.
        playAutomatically = false;
    }




    /// <summary>
    /// Whether or not you want to use the fade effect
    /// </summary>
    public bool enableFade;
    /// <summary>
    /// The image that you want to use to fade (must have the FadeImgUI script on it)
    /// </summary>
    public FadeImageUI fadeImage;
    /// <summary>
    /// The instantiated image of fadeImage
    /// </summary>
    private FadeImageUI currentFadeImageUI;
    /// <summary>
    /// When is it true, the game manager will start the game automaticaly. It is used when you want to go directly to a level by not passing by the main menu.
    /// </summary>
    public bool playAutomatically;
    /// <summary>
    /// The color of the fadeImage
    /// </summary>
    public Color fadeImageColor = Color.white;
    /// <summary>
    /// The duration of the fading 
    /// </summary>
    public float fadeDuration = 1.5f;
    /// <summary>
    /// The ease type of the fading
    /// </summary>
    public Ease fadeEaseType = Ease.Linear;

    private void OnEnable()
    {
        // Because the object persists, LevelLoaded runs for every scene loaded after this
        // subscription.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += LevelLoaded;
    }

    // this function is triggered after the game has loaded
    private void LevelLoaded(UnityEngine.SceneManagement.Scene arg0, UnityEngine.SceneManagement.LoadSceneMode arg1)
    {
        // Set the Fade Image UI (it is recommended to modify the fadeImagePrefab instead of creating a new image and set it in the level).
        if (enableFade)
        {
            // The overlay is parented to the first Canvas found; in a scene with several canvases,
            // which one that is is not fixed.
            Canvas sceneCanvas = FindObjectOfType<Canvas>();
            if (sceneCanvas != null)
            {
                if (fadeImage != null)
                {
                    // A new overlay is instantiated on every load, because the previous one was a
                    // child of the old scene's canvas and is unloaded with that scene.
                    currentFadeImageUI = Instantiate(fadeImage, Vector3.zero, Quaternion.identity);
                    currentFadeImageUI.EnableFadeImageUI(fadeImageColor, sceneCanvas.transform);
                    // The overlay starts opaque in fadeImageColor; the DOFade tween then takes
                    // alpha to 0 over fadeDuration, ignoring timeScale, and hides the image when
                    // it finishes.
                    currentFadeImageUI.SetImageOn();

                    // enable fade
                    currentFadeImageUI.imageUI.DOFade(0.0f, fadeDuration).SetEase(fadeEaseType).SetUpdate(UpdateType.Normal, true).OnComplete(currentFadeImageUI.SetImageOff);
                }
                else
                {
                    Debug.LogError("Fade image wasn't set in the inspector. Fade wont work.");
                }
            }
            else
            {
                Debug.LogWarning("Couldn't find a scene canvas");
            }
        }

        if (GameManager.singleton != null && playAutomatically)
        {
            // StartGame(true) marks an automatic start, matching the HUD-first layout that
            // InitializeUI picks when playAutomatically is set.
            GameManager.singleton.StartGame(true);
        }
    }


    /// <summary>
    /// Make the fade screen manager fade out then go to another scene
    /// </summary>
    /// <param name="sceneName">The name of the scene to go to</param>
    public void FadeIntoScene(string sceneName, bool startPlayingAutomatically = false)
    {
        if (enableFade)
        {
            if (currentFadeImageUI != null)
            {
                this.currentFadeImageUI.SetImageOn();
                // Fades alpha back to 1 to cover the screen and loads the scene only when the
                // tween completes. The tween ignores timeScale, so it finishes even while the game
                // is paused.
                this.currentFadeImageUI.imageUI.DOFade(1f, fadeDuration).SetEase(fadeEaseType).SetUpdate(UpdateType.Normal, true).OnComplete(() =>
                {
                    // load the scene
                    UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
                });
            }
            else
            {
                // this could happen when you fading out the black screen only
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
                Debug.LogError("You are trying to fade into a scene without setting the fade image prefab.");
            }
        }
        else
        {
            // Without fade, the load is requested at once.
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }
        // Set after the load request, which takes effect on a later frame at the earliest, so the
        // new scene's InitializeUI and LevelLoaded see this value.
        playAutomatically = startPlayingAutomatically;
    }
}
