using System.Linq;
using System.Reflection;
using LorvoNia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void Launch_FadesTheLogosInAndOutThenFadesIntoTheMainMenu()
    {
        Program.Start();
        // Cumulative times are 2 s, with the first logo mid fade-in, then 4 s with it gone, 8.5 s
        // with the fade into the game scene half done and no scene controller yet, and 10 s on the
        // main menu, which matches the 10 s that Launch waits.
        Wait(2);
        Image firstLogo = Object.FindObjectsOfType<Image>().Single(image => image.name.StartsWith("Logo: "));
        Assert.InRange(firstLogo.color.a, 0.3f, 0.7f);
        Wait(2);
        Assert.False(firstLogo.gameObject.activeSelf);
        Wait(4.5f);
        Assert.True(UI == null);
        Assert.InRange(Object.FindObjectOfType<FadeImageUI>().imageUI.color.a, 0.2f, 0.8f);
        Wait(1.5f);
        Assert.True(Shown(UI.mainMenuPanel));
        // Look returns only the text that the "look" command writes, so this line must be on the
        // screen at this moment.
        Assert.Contains("button Play can press", Look());
    }

    [Fact]
    public void FirstLaunch_WritesSoundStateAndPlayerData_ASecondRunReadsThemBack()
    {
        // Read before Program.Start, with no player data yet, the highscore comes back as 0 and an
        // error is printed.
        Assert.Equal(0, SaveSystemManager.GetHighscore());
        Assert.Contains("Error: You are trying to get info from player data", output.ToString());
        Program.Start();
        Assert.Equal(1, PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP));
        Assert.Equal(0, SaveSystemManager.GetNumberOfGamesPlayed());
        Assert.Equal(0, SaveSystemManager.GetHighscore());
        SaveSystemManager.AddGamesPlayedPlayerData(2);
        SaveSystemManager.SetHighscore(7);

        // Values written before the reset are expected back after it, so they must outlive
        // EngineHost.Reset through the PlayerPrefs file that this test keeps.
        EngineHost.Reset();
        Program.Start();
        Assert.Equal(2, SaveSystemManager.GetNumberOfGamesPlayed());
        Assert.Equal(7, SaveSystemManager.GetHighscore());
    }

    [Fact]
    public void Play_ShowsTheTutorialOnTheFirstGame_ALaterGameStartsAtOnce()
    {
        Launch();
        Program.Run("press Play");
        Assert.True(UI.tutorialPanel.gameObject.activeSelf);
        // Five seconds with the tutorial open and nothing spawned show that spawning waits for
        // GotIt.
        Wait(5);
        Assert.Empty(Active<DestroyableObject>());

        Program.Run("press GotIt");
        Assert.False(UI.tutorialPanel.gameObject.activeSelf);
        Assert.True(WaitFor(() => Active<DestroyableObject>().Any(), 5));
        // Counted after the first game, so the second Play below must add exactly one.
        int gamesPlayed = SaveSystemManager.GetNumberOfGamesPlayed();

        Game.GoToHomeScreen();
        // Going home reloads the scene; 4 s is enough for the menu to come back before Play is
        // pressed.
        Wait(4);
        Program.Run("press Play");
        Assert.False(UI.tutorialPanel.gameObject.activeSelf);
        Assert.Equal(gamesPlayed + 1, SaveSystemManager.GetNumberOfGamesPlayed());
        Assert.True(WaitFor(() => Active<DestroyableObject>().Any(), 5));
    }

    [Fact]
    public void Spawning_ObjectsAppearAtTheScreensEdgesAndMoveTowardTheTarget()
    {
        Play();
        Assert.True(WaitFor(() => Active<DestroyableObject>().Any(), 5));
        DestroyableObject spawned = Active<DestroyableObject>().Single();
        Vector3 screen = Camera.main.WorldToScreenPoint(spawned.transform.position);
        // With the stub's 800×600 screen centred at (400, 300), this means within 100 px of the
        // left or right edge or within 20 px of the top or bottom.
        Assert.True(System.Math.Abs(screen.x - 400) > 300 || System.Math.Abs(screen.y - 300) > 280, "spawned at " + screen);
        float distance = Vector3.Distance(spawned.transform.position, Game.target.transform.position);
        Wait(1);
        // After one second the object must be more than half a unit closer to the target.
        Assert.True(Vector3.Distance(spawned.transform.position, Game.target.transform.position) < distance - 0.5f);
    }

    [Theory]
    [InlineData(true, 2.375f)]
    [InlineData(false, 2.609f)]
    public void Progression_ShrinksTheGapBetweenSpawnsFromTheMaxToTheMinOverItsDuration(bool defaultCurve, float quarterWayGap)
    {
        Launch();
        // A thousand lives keep objects that reach the target from ending the game while the gap
        // is sampled.
        Game.numberOfLives = 1000;
        // With a 4 s duration, Wait(1) samples a quarter of the way, and the later 3.5 s (4.5 s in
        // all) runs past the end, where the gap must equal the minimum to three decimals.
        Game.progressionDuration = 4;
        Game.useDefaultProgressionCurve = defaultCurve;
        Game.progressionCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Program.Run("press Play");
        Program.Run("press GotIt");
        // Right after GotIt no time has passed, so the gap is still the maximum.
        Assert.Equal(Game.maxTimeBetweenObstacles, Game.currentTimeBetweenObstacles);
        Wait(1);
        // The two rows differ only in using the default curve or the linear one set above, which
        // gives the two expected quarter-way gaps, each within ±0.1.
        Assert.InRange(Game.currentTimeBetweenObstacles, quarterWayGap - 0.1f, quarterWayGap + 0.1f);
        Wait(3.5f);
        Assert.Equal(Game.minTimeBetweenObstacles, Game.currentTimeBetweenObstacles, 3);
    }

    [Fact]
    public void Click_OnAnObjectScoresOneAndTheObjectLeavesAfterItsEffect_OnNothingChangesNothing()
    {
        Play();
        // Clicking the target itself, which is not a destroyable object, must leave the score at
        // 0.
        ClickOn(Game.target);
        Assert.Equal(0, Game.score);

        DestroyableObject clicked = ClickFirst<DestroyableObject>();
        Assert.Equal(1, Game.score);
        Assert.Equal("1", UI.scoreText.text);
        // The object stops being clickable at once, so a second click cannot score it again.
        Assert.False(clicked.canBeClicked);
        Assert.Contains("Sound: ObjectClick", output.ToString());
        // back in the pool, or already handed out again by the spawner
        Assert.True(WaitFor(() => !clicked.gameObject.activeSelf || clicked.canBeClicked, 1));
    }

    [Fact]
    public void Target_AnObjectReachingItTakesALife_AndScoresNoMore_AClickedOneGoesOnlyOnce_TheLastLifeEndsTheGame()
    {
        Play();
        // rocks keep their size while they go
        Game.destroyableObjects.RemoveAll(prefab => prefab.name != "Rock");
        // Centre distance minus the rock's scaled sphere radius and one more unit; it turns
        // negative once the rock is within that reach of the target.
        float Gap(DestroyableObject rock) => Vector3.Distance(rock.transform.position, Game.target.transform.position) - rock.GetComponent<SphereCollider>().radius * rock.transform.localScale.x - 1;
        // Returns every other object to its pool, so that only the kept rocks can reach the target
        // or take a click.
        void ClearAllBut(System.Func<DestroyableObject, bool> kept)
        {
            foreach (DestroyableObject other in Object.FindObjectsOfType<DestroyableObject>().Where(rock => !kept(rock)))
            {
                other.GetComponent<PoolObject>().DisablePoolObject();
            }
        }

        // clicked just before it reaches the target, a rock goes by its click alone
        DestroyableObject late = null;
        // Waits for a rock less than 0.2 units short of turning negative, which is close enough to
        // keep going into the target after the click.
        Assert.True(WaitFor(() => (late = Active<DestroyableObject>().FirstOrDefault(rock => Gap(rock) > 0 && Gap(rock) < 0.2f)) != null));
        ClearAllBut(rock => rock == late);
        // unpushed by the click, it goes on into the target
        late.enableForceAppliedOnClick = false;
        // clickedAt marks how much output already exists, so that only sounds printed after the
        // click are searched.
        int lives = Game.numberOfLives, clickedAt = output.GetStringBuilder().Length;
        ClickOn(late);
        // The rock is expected to cross into the target within 0.45 s, and the extra frame lets
        // that contact be handled before lives are checked.
        Assert.True(WaitFor(() => Gap(late) < 0, 0.45f));
        Wait(Scenes.FrameTime);
        Assert.DoesNotContain("Sound: Explosion", output.ToString().Substring(clickedAt));
        Assert.Equal(lives, Game.numberOfLives);
        // The single point comes from the click; the clicked rock's contact adds neither a life
        // loss nor an explosion.
        Assert.Equal(1, Game.score);

        Assert.True(WaitFor(() => Game.numberOfLives < lives));
        // each object that reached the target in that frame, maybe more than one, took a life
        int hits = output.ToString().Split("Sound: Explosion").Length - 1;
        // Five lives to start: with two explosions printed in the same frame, for example, 5 − 2 =
        // 3 lives are expected.
        Assert.Equal(5 - hits, Game.numberOfLives);
        Assert.Equal("Lives: " + Game.numberOfLives, UI.livesText.text);
        Assert.False(Game.gameOver);
        // clicked while it goes, a rock that reached it scores nothing
        ClearAllBut(rock => Gap(rock) < 0);
        ClickOn(Object.FindObjectsOfType<DestroyableObject>().First());
        Assert.Equal(1, Game.score);

        // With one life left, the next rock that hits ends the game; time stops at scale 0, and
        // 2.5 s later the game over panel is up.
        Game.numberOfLives = 1;
        Assert.True(WaitFor(() => Game.gameOver));
        Assert.Equal("Lives: 0", UI.livesText.text);
        Assert.Equal(0f, Time.timeScale);
        Wait(2.5f);
        Assert.True(Shown(UI.gameOverPanel));
    }

    [Theory]
    [InlineData("SlowDownTime")]
    [InlineData("DoubleScore")]
    public void PowerUps_LastTheirDuration(string powerUpName)
    {
        Launch();
        Game.numberOfLives = 1000;
        // Only the named power-up is left to spawn, and min = max = 0.5 s makes one come every
        // half second.
        Game.powerUps.RemoveAll(powerUp => powerUp.name != powerUpName);
        Game.minTimeBetweenPowerUps = Game.maxTimeBetweenPowerUps = 0.5f;
        Program.Run("press Play");
        Program.Run("press GotIt");
        ClickFirst<PowerUp>();
        Assert.Contains("Sound: PowerUpClick", output.ToString());
        // Slow down halves the time scale, while double score leaves it at 1.
        Assert.Equal(powerUpName == "SlowDownTime" ? 0.5f : 1f, Time.timeScale);
        Assert.Equal(powerUpName == "DoubleScore", Game.isDoubleScoreOn);
        if (powerUpName == "DoubleScore")
        {
            // With double score on, one click is worth 2 points.
            ClickFirst<DestroyableObject>();
            Assert.Equal(2, Game.score);
        }
        // After 4.2 s both effects are expected to be over and time back at full speed.
        Wait(4.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.isDoubleScoreOn || Game.isSlowDownTimeOn);
    }

    [Fact]
    public void GameOver_ShowsScoreAndHighscore_SavesOnlyAHigherScore_AsksForTheAdEveryNGames()
    {
        Play();
        Game.score = 5;
        // Losing all five lives at once ends the game immediately, with the score of 5 set just
        // before.
        Game.LoseLife(5);
        Assert.Equal("5", UI.scoreObtainedText.text);
        Assert.Equal("5", UI.highScoreText.text);
        Assert.True(UI.newHighscoreText.gameObject.activeSelf);
        Assert.Equal(5, SaveSystemManager.GetHighscore());
        // the tutorial game counts as two games: the next one is the third
        Assert.DoesNotContain("You are trying to show an ads", output.ToString());

        // The game over panel needs 2.5 s, and Retry's reload needs 4 s before a new game is
        // playing.
        Wait(2.5f);
        Program.Run("press Retry");
        Wait(4);
        Game.score = 3;
        Game.LoseLife(5);
        Assert.Equal("3", UI.scoreObtainedText.text);
        Assert.Equal("5", UI.highScoreText.text);
        Assert.False(UI.newHighscoreText.gameObject.activeSelf);
        Assert.Equal(5, SaveSystemManager.GetHighscore());
        // This retry game brings the count to 3, and only now is the ad request printed, not after
        // the first game over.
        Assert.Equal(3, SaveSystemManager.GetNumberOfGamesPlayed());
        Assert.Contains("You are trying to show an ads", output.ToString());
    }

    [Fact]
    public void Retry_ReloadsAndStartsANewGameAtOnce()
    {
        Play();
        Game.score = 4;
        Game.LoseLife(5);
        Wait(2.5f);
        Program.Run("press Retry");
        Wait(4);
        Assert.False(Game.gameOver);
        Assert.Equal(0, Game.score);
        // A retry starts from a clean state: no game over, score 0 and lives back to 5.
        Assert.Equal("Lives: 5", UI.livesText.text);
        Assert.True(Shown(UI.gameHUDPanel));
        Assert.True(WaitFor(() => Active<DestroyableObject>().Any(), 5));
    }

    [Fact]
    public void Home_ReloadsOnTheMainMenu()
    {
        Play();
        Game.LoseLife(5);
        Wait(2.5f);
        Program.Run("press Home");
        Wait(4);
        Assert.True(Shown(UI.mainMenuPanel));
        Assert.False(UI.gameHUDPanel.panelContainer.gameObject.activeSelf);
        // Five more seconds on the menu with nothing spawned show that the home reload does not
        // start a game.
        Wait(5);
        Assert.Empty(Active<DestroyableObject>());
    }

    [Theory]
    [InlineData("SlowDownTime", 4.5f)]
    [InlineData("DoubleScore", 2.5f)]
    public void Continue_IsOfferedOnce_GivesOneMoreLife_EndsThePowerUp_SpawnsAgain(string powerUpName, float secondsOnGameOver)
    {
        Launch();
        Game.powerUps.RemoveAll(powerUp => powerUp.name != powerUpName);
        Game.minTimeBetweenPowerUps = Game.maxTimeBetweenPowerUps = 0.5f;
        Program.Run("press Play");
        Program.Run("press GotIt");
        ClickFirst<PowerUp>();
        Game.LoseLife(5);
        // The continue button is shown on the first game over.
        Assert.True(UI.continueButton.gameObject.activeSelf);
        // a slow down that ends behind the game over screen leaves the game stopped
        Wait(secondsOnGameOver);
        // Time stays stopped behind the game over screen for the whole wait, 4.5 s in the slow
        // down row and 2.5 s in the double score row.
        Assert.Equal(0f, Time.timeScale);
        // The power-ups are returned to the pool first, so the one expected within 2 s below must
        // come from spawning that restarted after the continue.
        PoolManager.singleton.DisablePoolObjectList(Game.powerUps[0]);
        Game.ContinueGame();
        // Continuing gives exactly one life, restores time scale 1 and ends either power-up.
        Assert.Equal(1, Game.numberOfLives);
        Assert.Equal("Lives: 1", UI.livesText.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.isDoubleScoreOn || Game.isSlowDownTimeOn);
        Assert.True(WaitFor(() => Active<PowerUp>().Any(), 2));
        Wait(2.5f);
        Assert.True(Shown(UI.gameHUDPanel));
        Assert.True(WaitFor(() => Active<DestroyableObject>().Any(), 5));

        Game.LoseLife(1);
        // At the second game over no continue is offered, and calling ContinueGame anyway leaves
        // the game over with 0 lives.
        Assert.False(UI.continueButton.gameObject.activeSelf);
        Game.ContinueGame();
        Assert.True(Game.gameOver);
        Assert.Equal(0, Game.numberOfLives);
    }

    [Fact]
    public void Settings_ShowsGamesAndContact_TheMusicToggleIsSaved_BackReturns()
    {
        Launch();
        Program.Run("press Settings");
        Wait(2.5f);
        Assert.True(Shown(UI.settingsPanel));
        string screen = Look();
        // Look lists text elements as ui, then the name, then the quoted text; no games have been
        // played yet.
        Assert.Contains("ui GamesPlayed \"Games played: 0\"", screen);
        Assert.Contains("ui ContactEmail \"" + Scenes.ContactEmail + "\"", screen);

        // Pressing Settings while its panel is already shown keeps it shown instead of closing it.
        Program.Run("press Settings");
        Assert.True(Shown(UI.settingsPanel));
        // Turning music off clears musicState, mutes the looping source and saves 0 to the sound
        // state preference.
        Program.Run("press Music");
        Assert.False(SoundManager.singleton.musicState);
        Assert.Contains(SoundManager.singleton.GetComponentsInChildren<AudioSource>(), source => source.loop && source.mute);
        Assert.Equal(0, PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP));

        Program.Run("press Back");
        Wait(2.5f);
        Assert.True(Shown(UI.mainMenuPanel));
        Game.GoToMenu();
        Wait(4);
        // After the menu reloads, the toggle is expected to read the saved off state back.
        Assert.False(UI.musicToggle.isOn);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RateAndMoreGames_OpenThePreferencesUrls_OrTheGameSettingsOnes(bool withPreferences)
    {
        Launch();
        GamePreferences.singleton.URL_ANDROID_GAME = "https://rate.test";
        GamePreferences.singleton.URL_ANDROID_MORE_GAMES = "https://more.test";
        if (!withPreferences)
        {
            // With the preferences object gone, Rate and MoreGames fall back to the GameSettings
            // URLs.
            Object.DestroyImmediate(GamePreferences.singleton.gameObject);
        }
        Program.Run("press Rate");
        Program.Run("press MoreGames");
        // Keeps only the opened-URL lines, in order, so both the URLs and their order are checked.
        string opened = string.Join("\n", output.ToString().Split('\n').Where(line => line.StartsWith("Opening URL: ")));
        Assert.Equal(withPreferences
            ? "Opening URL: https://rate.test\nOpening URL: https://more.test"
            : "Opening URL: " + GameSettings.URL_ANDROID_GAME + "\nOpening URL: " + GameSettings.URL_ANDROID_MORE_GAMES, opened);
    }

    [Fact]
    public void GamePreferencesFlagsOff_HideTheirButtonsAndSections_AndTheEndOfLevelAd()
    {
        Launch();
        GamePreferences preferences = GamePreferences.singleton;
        preferences.ENABLE_RATE_BUTTON = preferences.ENABLE_MORE_GAMES_BUTTON = false;
        preferences.ENABLE_SETTINGS_CONTACT_SECTION = preferences.ENABLE_GAMES_PLAYED_SECTION = false;
        preferences.ENABLE_END_OF_LEVEL_UNITY_ADS = false;
        // Ads are due after every game, but the end-of-level ad flag is off, so game over prints
        // the ads-off message and never tries to show one.
        preferences.SHOW_ADS_AFTER_NUMBER_OF_GAMES = 1;
        // The menu is reloaded so that it is rebuilt with the flags changed above.
        Game.GoToMenu();
        Wait(4);
        Assert.False(UI.rateButton.gameObject.activeSelf || UI.moreGamesButton.gameObject.activeSelf);
        Assert.False(UI.contactUsHolder.gameObject.activeSelf || UI.numberOfGamesPlayedHolder.gameObject.activeSelf);
        Program.Run("press Play");
        Game.LoseLife(5);
        Assert.Contains("You set the unity ads off", output.ToString());
        Assert.DoesNotContain("You are trying to show an ads", output.ToString());
    }

    [Fact]
    public void PoolManager_HandsOutDisabledCopies_AddsOneWhenAllAreInUse_DisablesAList()
    {
        Launch();
        PoolObject rock = Game.destroyableObjects[0];
        // Asks for one more copy than the pool starts with; each copy comes out inactive and is
        // activated so that later requests cannot hand it out again.
        PoolObject[] handedOut = Enumerable.Range(0, Game.numberOfDestroyableObjectsToInitialize + 1).Select(i =>
        {
            PoolObject copy = PoolManager.singleton.GetObjectFromPool(rock);
            Assert.False(copy.gameObject.activeSelf);
            copy.ActivatePoolObject();
            return copy;
        }).ToArray();
        Assert.Equal(handedOut.Length, handedOut.Distinct().Count());
        // All the copies differ, so the last one was added after the pool printed that every rock
        // was in use.
        Assert.Contains("Every Rock is in use", output.ToString());
        PoolManager.singleton.DisablePoolObjectList(rock);
        Assert.DoesNotContain(handedOut, copy => copy.gameObject.activeSelf);
    }

    [Fact]
    public void Escape_QuitsTheGame()
    {
        Launch();
        Assert.False(EngineHost.quitRequested);
        Program.Run("key Escape");
        // Escape reaches Application.Quit, whose stub sets this flag.
        Assert.True(EngineHost.quitRequested);
    }

    [Theory]
    [InlineData(true, true, 2, null)]
    [InlineData(false, true, 0, "couldn't find the Canvas")]
    [InlineData(true, false, 1, "a logo with a null sprite")]
    public void SpawnLogosUIImages_MakesAnImagePerLogo_OrReportsTheError(bool withCanvas, bool secondSprite, int images, string error)
    {
        SplashSceneManager splash = null;
        // The builder registered here runs when the scene loads, so its assertions run inside that
        // load, during the Step below.
        EngineHost.AddScene("Logos", () =>
        {
            Canvas canvas = withCanvas ? new GameObject("Canvas").AddComponent<Canvas>() : null;
            splash = new GameObject("Splash").AddComponent<SplashSceneManager>();
            splash.splashSceneElementsList.Add(new SplashSceneUIElement { logoSprite = new Sprite("One", new Vector2(64, 32)) });
            // The second logo's sprite is null in the third row, which is expected to leave one
            // image and report the error; with no canvas there are no images at all.
            splash.splashSceneElementsList.Add(new SplashSceneUIElement { logoSprite = secondSprite ? new Sprite("Two", Vector2.one) : null });
            splash.SpawnLogosUIImages();
            Assert.Equal(images, canvas == null ? 0 : canvas.GetComponentsInChildren<Image>().Length);
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Logos");
        EngineHost.Step(Scenes.FrameTime);
        Assert.NotNull(splash);
        if (error != null)
        {
            Assert.Contains("Error: ", output.ToString());
            Assert.Contains(error, output.ToString());
        }
        else
        {
            // SetNativeSize is expected to have given the first image its sprite's 64×32 size.
            Assert.Equal(new Vector2(64, 32), ((RectTransform)splash.splashSceneElementsList[0].elementImage.transform).sizeDelta);
        }
    }

    [Fact]
    public void SimpleRotateableObject_TurnsAtItsSpeed_TheCameraGoesToItsTargetAndBack()
    {
        Launch();
        Transform target = Game.target.transform;
        Quaternion before = target.rotation;
        Wait(1);
        // The forward vector, taken back into the starting frame, shows the turn made in one
        // second; its x must be 0.5 to two decimals.
        Vector3 turned = Quaternion.Inverse(before) * (target.rotation * Vector3.forward);
        Assert.Equal(0.5f, turned.x, 2);

        Transform camera = Camera.main.transform;
        // Reads the camera script's private goal field by its name exactly as spelled, since the
        // test has no other way to reach it.
        FieldInfo goal = typeof(ELMEVEX_CameraMovement).GetField("targePosition", BindingFlags.Instance | BindingFlags.NonPublic);
        Vector3 end = (Vector3)goal.GetValue(camera.GetComponent<ELMEVEX_CameraMovement>());
        // The camera must reach that goal and then come back down to height 0, each within 30 s of
        // frames.
        Assert.True(WaitFor(() => Vector3.Distance(camera.position, end) < 0.001f, 30));
        Assert.True(WaitFor(() => camera.position.y < 0.001f, 30));
    }

    [Theory]
    [InlineData("objects")]
    [InlineData("target")]
    [InlineData("lives")]
    public void AGameManagerMissingObjectsTargetOrLives_EndsTheGameAtStart(string missing)
    {
        Program.Start();
        // The scene builder is replaced after Start, so the game scene is built as usual and then
        // one requirement is removed before the manager checks it.
        EngineHost.AddScene(GameSettings.GAME_SCENE, () =>
        {
            Scenes.BuildGameScene();
            GameManager gameManager = Object.FindObjectOfType<GameManager>();
            if (missing == "objects")
            {
                gameManager.destroyableObjects.Clear();
            }
            if (missing == "target")
            {
                Object.DestroyImmediate(Object.FindObjectOfType<Target>().gameObject);
                gameManager.target = null;
            }
            if (missing == "lives")
            {
                gameManager.numberOfLives = 0;
            }
        });
        // Ten seconds go through the splash into this game scene, where the failed check sets
        // gameOver without everythingSet, and the game over panel follows 2.5 s later.
        Wait(10);
        Assert.False(Game.everythingSet);
        Assert.True(Game.gameOver);
        Wait(2.5f);
        Assert.True(Shown(UI.gameOverPanel));
    }
}
