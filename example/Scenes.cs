/*
 * The host's part that Unity's scene and prefab files play: the assets (blank sprites and clips,
 * prefabs) and the builders of "SplashScene" and "GameScene", registered under their names so that
 * SceneManager.LoadScene builds them again on every load.
 */
using System.Collections.Generic;
using System.Reflection;
using LorvoNia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each frame the host runs lasts this long, so a "wait S" in Program steps Math.Round(S /
    /// FrameTime) frames: wait 2 gives 2 / (1/30) = 60 frames, and wait 0.01 rounds 0.3 down to no
    /// frame at all.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// Every prefab built by Clickable is put on this layer, and BuildGameScene gives GameManager
    /// the mask 1 &lt;&lt; 8 = 256, whose only set bit is this layer, so the two stay in step when
    /// the number changes.
    /// </summary>
    public const int ClickableLayer = 8;
    public const string ContactEmail = "contact@example.com";

    /// <summary>
    /// These are made once by Register and then read by the scene builders on every load. The
    /// builders only hand them out and never create them, so each load of a scene refers to the
    /// same assets.
    /// </summary>
    private static Sprite[] logos;
    private static AudioClip menuMusic, gameMusic, buttonClick, objectClick, powerUpClick, explosion, gameOverSound;
    private static FadeImageUI fadeImagePrefab;
    private static List<PoolObject> destroyableObjects, powerUps;

    /// <summary>Makes the assets, then registers both scenes.</summary>
    public static void Register()
    {
        logos = new[] { new Sprite("StudioLogo", new Vector2(512, 256)), new Sprite("EngineLogo", new Vector2(256, 256)) };
        menuMusic = new AudioClip("MenuMusic");
        gameMusic = new AudioClip("GameMusic");
        buttonClick = new AudioClip("ButtonClick");
        objectClick = new AudioClip("ObjectClick");
        powerUpClick = new AudioClip("PowerUpClick");
        explosion = new AudioClip("Explosion");
        gameOverSound = new AudioClip("GameOver");

        // This object is made before any scene has loaded, so the GameObject constructor marks it
        // as an asset. It is kept out of the scene's object list, its behaviours are never woken,
        // and scene loads do not destroy it.
        GameObject fadeImage = new GameObject("FadeImage");
        fadeImage.AddComponent<Image>();
        fadeImagePrefab = fadeImage.AddComponent<FadeImageUI>();

        // Both destroyable prefabs share one tag. The rock spawns debris and a hit effect from its
        // own particle prefabs, while the crystal only uses the scale effect.
        DestroyableObject rock = Clickable<DestroyableObject>("Rock", GameSettings.DESTROYABLE_OBJECT_TAG);
        rock.enableParticleSystem = true;
        rock.particleSystemToSpawn = Particles("RockDebris", 1f);
        rock.enableOnHitTargetParticleSystem = true;
        rock.onHitTargetParticleSystem = Particles("TargetHit", 1.5f);
        DestroyableObject crystal = Clickable<DestroyableObject>("Crystal", GameSettings.DESTROYABLE_OBJECT_TAG);
        crystal.enableDisparitionScaleEffect = true;
        // The lists hold each prefab's PoolObject component, which is the key PoolManager keeps
        // each pool under.
        destroyableObjects = new List<PoolObject> { rock.GetComponent<PoolObject>(), crystal.GetComponent<PoolObject>() };

        PowerUp slowDown = Clickable<PowerUp>("SlowDownTime", GameSettings.POWERUP_TAG);
        slowDown.powerUpType = PowerUpType.SLOW_DOWN_TIME;
        PowerUp doubleScore = Clickable<PowerUp>("DoubleScore", GameSettings.POWERUP_TAG);
        doubleScore.powerUpType = PowerUpType.DOUBLE_SCORE;
        powerUps = new List<PoolObject> { slowDown.GetComponent<PoolObject>(), doubleScore.GetComponent<PoolObject>() };

        // The scenes are registered last because their builders read the fields set above.
        // Program.Start calls Register before its first LoadScene.
        EngineHost.AddScene("SplashScene", BuildSplashScene);
        EngineHost.AddScene(GameSettings.GAME_SCENE, BuildGameScene);
    }

    /// <summary>
    /// Every clickable prefab gets a sphere collider, a rigidbody and a PoolObject ahead of the T
    /// component. T is returned so the caller can set its fields. Because this runs from Register,
    /// before any scene exists, the prefab is an asset and no Awake runs on it.
    /// </summary>
    private static T Clickable<T>(string name, string tag) where T : ClickableObject
    {
        GameObject prefab = new GameObject(name) { tag = tag, layer = ClickableLayer };
        prefab.AddComponent<SphereCollider>();
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<PoolObject>();
        return prefab.AddComponent<T>();
    }

    /// <summary>
    /// Sets the particle duration in seconds through main (1 for the debris, 1.5 for the hit
    /// effect) and returns the PoolParticleSystem that the clickable prefabs reference.
    /// </summary>
    private static PoolParticleSystem Particles(string name, float duration)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<PoolObject>();
        prefab.AddComponent<ParticleSystem>().main.duration = duration;
        return prefab.AddComponent<PoolParticleSystem>();
    }

    /// <summary>
    /// This runs on every load of SplashScene. Components added here are not woken until the whole
    /// builder returns, and then in creation order, so values set right after AddComponent, such as
    /// the contact email, are already in place when Awake runs. On a second load, the new
    /// GamePreferences and SoundManager find the kept singleton in Awake and destroy their own new
    /// object.
    /// </summary>
    public static void BuildSplashScene()
    {
        new GameObject("InitializeManager").AddComponent<InitializeManager>();
        new GameObject("GamePreferences").AddComponent<GamePreferences>().SETTINGS_CONTACT_EMAIL = ContactEmail;

        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.menuBackgroundMusic = menuMusic;
        sound.gameBackgroundMusic = gameMusic;
        sound.buttonClickSound = buttonClick;
        sound.clickOnDestroyObjectSound = objectClick;
        sound.clickOnPowerUp = powerUpClick;
        sound.explosionSound = explosion;
        sound.gameOverSound = gameOverSound;

        FadeScreenManager fade = new GameObject("FadeScreenManager").AddComponent<FadeScreenManager>();
        fade.enableFade = true;
        fade.fadeImage = fadeImagePrefab;

        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("AdsInitialize").AddComponent<adsInitialize>();
        new GameObject("Canvas").AddComponent<Canvas>();

        SplashSceneManager splash = new GameObject("SplashSceneManager").AddComponent<SplashSceneManager>();
        foreach (Sprite logo in logos)
        {
            splash.splashSceneElementsList.Add(new SplashSceneUIElement { logoSprite = logo });
        }
        // what the editor's button does before the scene is saved
        splash.SpawnLogosUIImages();
    }

    public static void BuildGameScene()
    {
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera camera = cameraObject.AddComponent<Camera>();
        ELMEVEX_CameraMovement cameraMovement = cameraObject.AddComponent<ELMEVEX_CameraMovement>();
        // targePosition is non-public, so it is set by reflection. If that field is renamed,
        // GetField returns null and this line throws out of the scene load.
        typeof(ELMEVEX_CameraMovement).GetField("targePosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cameraMovement, new Vector3(0, 0.5f, 0));

        GameObject targetObject = new GameObject("Target");
        targetObject.transform.position = new Vector3(0, 0, 15);
        targetObject.AddComponent<SphereCollider>().radius = 1f;
        Target target = targetObject.AddComponent<Target>();
        targetObject.AddComponent<SimpleRotateableObject>().rotationAxis = SimpleRotateableObject.ROTATION_AXIS.Y;

        // Adding the Canvas swaps this object's Transform for a RectTransform, which is the parent
        // every panel below is attached to.
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        GameSceneController ui = new GameObject("GameSceneController").AddComponent<GameSceneController>();

        // Each panel is a CustomUIPanel whose panelContainer is the RectTransform made by Holder,
        // and the panel's labels and buttons are parented to that container.
        ui.mainMenuPanel = Panel("MainMenuPanel", canvas);
        Transform menu = ui.mainMenuPanel.panelContainer;
        Label("Title", menu, "Click the objects before they hit the target");
        UIButton("Play", menu, ui.UIButton_PlayButton);
        UIButton("Settings", menu, ui.UIButton_GoToSettings);
        ui.rateButton = UIButton("Rate", menu, ui.UIButton_Rate);
        ui.moreGamesButton = UIButton("MoreGames", menu, ui.UIButton_MoreGames);

        ui.settingsPanel = Panel("SettingsPanel", canvas);
        Transform settings = ui.settingsPanel.panelContainer;
        ui.musicToggle = new GameObject("Music").AddComponent<Toggle>();
        ui.musicToggle.transform.SetParent(settings, false);
        // The listener drops the new bool, because UIToggle_SetMusicState takes no argument.
        ui.musicToggle.onValueChanged.AddListener(isOn => ui.UIToggle_SetMusicState());
        ui.contactUsHolder = Holder("ContactUs", settings);
        ui.contactUsText = Label("ContactEmail", ui.contactUsHolder, "");
        ui.numberOfGamesPlayedHolder = Holder("GamesPlayedHolder", settings);
        ui.numberOfGamesPlayedText = Label("GamesPlayed", ui.numberOfGamesPlayedHolder, "");
        UIButton("Back", settings, ui.UIButton_GoToMainMenuPanel);

        ui.gameHUDPanel = Panel("GameHUDPanel", canvas);
        ui.livesText = Label("Lives", ui.gameHUDPanel.panelContainer, "");
        ui.scoreText = Label("Score", ui.gameHUDPanel.panelContainer, "");

        // The tutorial is a bare Holder, not a CustomUIPanel like the other panels.
        ui.tutorialPanel = Holder("TutorialPanel", canvas);
        Label("Tutorial", ui.tutorialPanel, "Click the objects flying at the target before they reach it");
        UIButton("GotIt", ui.tutorialPanel, ui.UIButton_SetTutorialOff);

        ui.gameOverPanel = Panel("GameOverPanel", canvas);
        Transform gameOver = ui.gameOverPanel.panelContainer;
        ui.scoreObtainedText = Label("ScoreObtained", gameOver, "");
        ui.highScoreText = Label("Highscore", gameOver, "");
        // The cast holds because Text is a UnityEngine.UI component, so AddComponent has already
        // turned the label's Transform into a RectTransform.
        ui.newHighscoreText = (RectTransform)Label("NewHighscore", gameOver, "New highscore!").transform;
        UIButton("Retry", gameOver, ui.UIButton_RetryButton);
        UIButton("Home", gameOver, ui.UIButton_HomeButton);
        ui.continueButton = UIButton("Continue", gameOver, ui.UIButton_ContinueButton);

        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.target = target;
        gameManager.mainCamera = camera;
        // GameManager gets new lists holding the same prefabs, so changes it makes to its lists do
        // not reach the shared lists that later loads copy from.
        gameManager.destroyableObjects = new List<PoolObject>(destroyableObjects);
        gameManager.powerUps = new List<PoolObject>(powerUps);
        gameManager.destroyableObjectLayerMask = 1 << ClickableLayer;
        gameManager.progressionDuration = 60f;
    }

    private static CustomUIPanel Panel(string name, Transform parent)
    {
        return new CustomUIPanel { panelContainer = Holder(name, parent) };
    }

    /// <summary>
    /// The Image component makes the object's transform a RectTransform, which the cast relies on.
    /// </summary>
    private static RectTransform Holder(string name, Transform parent)
    {
        Image image = new GameObject(name).AddComponent<Image>();
        image.transform.SetParent(parent, false);
        return (RectTransform)image.transform;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        label.transform.SetParent(parent, false);
        return label;
    }

    /// <summary>
    /// The button is returned so callers can store it in a GameSceneController field.
    /// </summary>
    private static Button UIButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.transform.SetParent(parent, false);
        button.onClick.AddListener(onClick);
        return button;
    }
}
