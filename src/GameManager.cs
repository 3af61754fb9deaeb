/*
 * Runs one round of the game. Awake checks the inspector setup and fills the object pool.
 * StartGame then launches coroutines that spawn destroyable objects and power-ups just off-screen,
 * heading toward the target, while a progression coroutine shortens the spawn interval. Update
 * turns mouse clicks into raycasts, and HitObject scores destroyable objects or activates
 * power-ups, each power-up running a timed coroutine that a repeat pickup restarts. Lives drop
 * through HitTarget and LoseLife; reaching zero calls GameOver, which freezes time, records the
 * highscore and may show an ad. ContinueGame allows one revival per round, and the other buttons
 * reload the game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake. Other scripts reach the manager through it.
    /// </summary>
    public static GameManager singleton { get; private set; }

    [Header("Target")]
    public Target target;

    [Header("Pool System Management")]
    public bool modifyPoolSystemVariables = false;

    [Space(20f)]
    [Header("Destroyable Objects Settings")]
    public List<PoolObject> destroyableObjects = new List<PoolObject>();
    /// <summary>
    /// The click raycast only hits colliders on these layers.
    /// </summary>
    public LayerMask destroyableObjectLayerMask;
    public float maxDistanceToRaycast = 200f;

    [Space(20f)]
    [Header("Spawn Settings")]
    public float spawnBoxDistanceFromCamera = 15f;
    public float spawnBoxSize = 3f;

    [Space(10f)]
    [Header("Progression Settings")]
    public bool enableProgression = true;
    public float minTimeBetweenObstacles = .5f;
    public float maxTimeBetweenObstacles = 3f;
    /// <summary>
    /// Upper bound of the spawn wait. StartGame sets it to maxTimeBetweenObstacles, and
    /// ApplyProgression lowers it toward minTimeBetweenObstacles.
    /// </summary>
    public float currentTimeBetweenObstacles = 0f;
    public float progressionDuration = 1.0f;
    public AnimationCurve progressionCurve;
    /// <summary>
    /// When true, progressionCurve is ignored and the interval shrinks linearly.
    /// </summary>
    public bool useDefaultProgressionCurve = true;

    [Space(10f)]
    [Header("Power Ups Settings")]
    public List<PoolObject> powerUps = new List<PoolObject>();
    public bool enablePowerUps = true;
    public float minTimeBetweenPowerUps = 5f;
    public float maxTimeBetweenPowerUps = 10f;
    public bool isDoubleScoreOn = false;
    public bool isSlowDownTimeOn = false;
    /// <summary>
    /// Handles to the running power-up coroutines, kept so a new pickup or ContinueGame can stop
    /// the old one.
    /// </summary>
    IEnumerator doubleScorePowerUpCoroutine = null;
    IEnumerator slowDownTimePowerUpCoroutine = null;
    public int numberOfLives = 5;

    [Header("Camera shake values")]
    public bool enableCameraShakeOnClick = true;
    public Camera mainCamera;
    public float shakeDuration = .2f;
    public float shakeStrength = 1f;
    public int shakeVibrato = 15;
    public float shakeRandomness = 90f;

    // Variables
    public int score = 0;
    /// <summary>
    /// Any failed check in Awake clears it, and Start then ends the game at once.
    /// </summary>
    public bool everythingSet = false;
    public bool gameOver = false;
    /// <summary>
    /// True once the single revival of this round is used; StartGame resets it. It also changes how
    /// GameOver stops coroutines and blocks the end-of-game ad.
    /// </summary>
    public bool continuedGame = false;
    private bool isTutorialOn = false;
    /// <summary>
    /// Starting pool counts passed for each destroyable prefab and each power-up prefab.
    /// </summary>
    public int numberOfDestroyableObjectsToInitialize = 3;
    public int numberOfPowerUpsToInitialize = 1;

    // Coroutines
    IEnumerator obstaclesSpawnCoroutine;
    IEnumerator powerUpsSpawnCoroutine;
    IEnumerator progressionCoroutine;
    #region MonoBehaviour Functions

    private void Awake()
    {
        // Singleton modeling
        if (singleton == null)
        {
            singleton = this;
        }
        else
        {
            // A second manager removes its own GameObject, and the first one stays as the
            // singleton.
            DestroyImmediate(gameObject);
        }

        everythingSet = true;

        // Check the camera
        if (mainCamera == null)
        {
            Debug.LogWarning("You didn't set the main camera. We are trying to get the main camera of the scene.");
            mainCamera = Camera.main;
        }
        if (mainCamera == null)
        {
            everythingSet = false;
            Debug.LogError("We couldn't find a camera.");
        }

        // Make sure there isn't a null value in the destroyableObjects variables
        if (destroyableObjects.Count > 0)
        {
            for (int i = 0; i < destroyableObjects.Count; i++)
            {
                if (destroyableObjects[i] == null)
                {
                    Debug.LogWarning("Destroyable object: " + i + " is null.");
                    destroyableObjects.RemoveAt(i);
                    // Removing an entry shifts the next one into slot i, so i steps back to check
                    // it. For example, [A, null, B] removes index 1, then i returns to 1 and finds
                    // B.
                    i--;
                }
            }
        }
        if (destroyableObjects.Count == 0)
        {
            Debug.LogError("Please make sure that you set the list of destroyable objects.");
            everythingSet = false;
        }

        // Make sure there isn't a null value in the powerUps variables
        if (enablePowerUps)
        {
            if (powerUps.Count > 0)
            {
                for (int i = 0; i < powerUps.Count; i++)
                {
                    if (powerUps[i] == null)
                    {
                        Debug.LogWarning("PowerUp object: " + i + " is null.");
                        powerUps.RemoveAt(i);
                        i--;
                    }
                }
            }
            if (powerUps.Count == 0)
            {
                Debug.LogError("Please make sure that you set the list of destroyable objects.");
                everythingSet = false;
            }
        }

        // Check the numberOfLives
        if (numberOfLives <= 0)
        {
            // Zero or negative lives fail the setup, so the game ends at Start.
            Debug.LogWarning("You set the number of lives to 0. Are you sure about that? The player will always lose.");
            everythingSet = false;
        }

        // Check the target
        if (target == null)
        {
            Debug.LogWarning("You didn't set the target in the inspector. We will automatically take a Target present in your scene.");
            target = FindObjectOfType<Target>();
            if (target == null)
            {
                Debug.LogWarning("You don't have a target in the scene. The game will be automatically finished.");
                everythingSet = false;
            }
        }

        // Manage the pool system prefabs settings
        SetPoolManager();
    }

    private void SetPoolManager()
    {
        // When no PoolManager exists, one is created on a new GameObject. The loops below use
        // PoolManager.singleton straight away, so the new component must set it as soon as it is
        // added.
        if (PoolManager.singleton == null)
        {
            GameObject poolManagerGO = new GameObject("PoolManager");
            poolManagerGO.AddComponent<PoolManager>();
        }
        for (int i = 0; i < destroyableObjects.Count; i++)
        {
            if (destroyableObjects[i] != null)
            {
                // Registers each prefab with its starting count. For example, 4 prefabs at 3 each
                // ask for 12 instances.
                PoolManager.singleton.AddObjectToPoolDictionary(destroyableObjects[i], numberOfDestroyableObjectsToInitialize);
            }
        }
        for (int i = 0; i < powerUps.Count; i++)
        {
            if (powerUps[i] != null)
            {
                PoolManager.singleton.AddObjectToPoolDictionary(powerUps[i], numberOfPowerUpsToInitialize);
            }
        }
    }

    private void Start()
    {
        if (!everythingSet)
        {
            GameOver();
        }
    }

    public void StartGame(bool forced = false)
    {
        SaveSystemManager.AddGamesPlayedPlayerData(1);
        int numberOfTimesPlayed = SaveSystemManager.GetNumberOfGamesPlayed();
        // The count is raised before it is read, so the very first game reads 1 and shows the
        // tutorial without spawners. SetTutorialOff calls StartGame again, which raises the count
        // to 2 and starts play.
        isTutorialOn = (numberOfTimesPlayed == 1) ? true : false;
        GameSceneController.singleton.SetTutorialPanel(isTutorialOn);
        if (!isTutorialOn)
        {
            // Start the coroutine
            obstaclesSpawnCoroutine = SpawnDestroyableObjectsConstantly();
            StartCoroutine(obstaclesSpawnCoroutine);

            if (enablePowerUps)
            {
                powerUpsSpawnCoroutine = SpawnPowerUpsConstantly();
                StartCoroutine(powerUpsSpawnCoroutine);
            }

            if (enableProgression)
            {
                progressionCoroutine = ApplyProgression();
                StartCoroutine(progressionCoroutine);
            }
        }

        gameOver = continuedGame = false;
        score = 0;
        // Spawning starts at the slowest interval, and progression then narrows it.
        currentTimeBetweenObstacles = maxTimeBetweenObstacles;
        GameSceneController.singleton.UpdateScoreText(score);
        GameSceneController.singleton.UpdateLivesText(numberOfLives);
        // Restores normal speed after a stop or slow-down left the time scale elsewhere.
        Time.timeScale = 1f;

        if (forced)
        {
            // The forced path marks the HUD as current and toggles the panel containers directly,
            // instead of going through ActivatePanel.
            GameSceneController.singleton.currentPanel = GameSceneController.singleton.gameHUDPanel;
            GameSceneController.singleton.mainMenuPanel.panelContainer.gameObject.SetActive(false);
            GameSceneController.singleton.currentPanel.panelContainer.gameObject.SetActive(true);
        }
        else
        {
            GameSceneController.singleton.ActivatePanel(GameSceneController.singleton.gameHUDPanel);
        }
        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlayBackgroundMusic(SoundManager.singleton.gameBackgroundMusic);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    private void Update()
    {        
        if (Input.GetMouseButtonDown(0) && !gameOver)
        {
            Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitReference;

            // Only the nearest collider within maxDistanceToRaycast on the mask is considered.
            if (Physics.Raycast(ray, out hitReference, maxDistanceToRaycast, destroyableObjectLayerMask))
            {
                HitObject(hitReference.transform);
            }
        }
    }

    private void HitObject(Transform hitReference)
    {
        if (string.Equals(hitReference.transform.tag, GameSettings.DESTROYABLE_OBJECT_TAG))
        {
            DestroyableObject currentDestroyableObject = hitReference.GetComponent<DestroyableObject>();
            if (currentDestroyableObject != null)
            {
                if (currentDestroyableObject.canBeClicked)
                {
                    // Double score makes each destroyed object worth 2 instead of 1.
                    AddScore((isDoubleScoreOn) ? 2 : 1);
                    currentDestroyableObject.DisableClickableObject();

                    if (SoundManager.singleton != null)
                    {
                        SoundManager.singleton.PlaySoundFX(SoundManager.singleton.clickOnDestroyObjectSound);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Object: " + hitReference.name + " doesn't have a DestroyableObject componenet attached on it.");
            }
        }

        if (string.Equals(hitReference.transform.tag, GameSettings.POWERUP_TAG))
        {
            PowerUp pu = hitReference.GetComponent<PowerUp>();
            if (pu != null)
            {
                if (pu.canBeClicked)
                {
                    ActivatePowerUp(pu.powerUpType, pu.powerUpDuration);
                    pu.DisableClickableObject();

                    if (SoundManager.singleton != null)
                    {
                        SoundManager.singleton.PlaySoundFX(SoundManager.singleton.clickOnPowerUp);
                    }
                }
            }
            else
            {
                Debug.LogWarning("Powerup: " + hitReference.name + " doesn't have a PowerUp componenet attached on it.");
            }
        }
        if (enableCameraShakeOnClick)
        {
            // Shakes on any hit on the layer mask, whatever its tag. It runs on unscaled time, so
            // slow-down does not stretch it.
            mainCamera.transform.DOShakeRotation(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness).SetUpdate(true);
        }
    }
    #endregion

    #region Game Functions
    IEnumerator ApplyProgression()
    {
        float progressionPercentage = 0f;
        // Progress moves from 0 to 1 over progressionDuration seconds of scaled time, so slow-down
        // lengthens it while spawn waits stay in real time. For example, max 3, min 0.5 and a
        // duration of 1 give a bound of 1.75 after 0.5 s.
        float rate = 1.0f / progressionDuration;
        float currentCurveValue = 0f;
        while (progressionPercentage < 1f)
        {
            if (useDefaultProgressionCurve)
            {
                progressionPercentage += Time.deltaTime * rate;
                // Mathf.Lerp clamps its factor, so the last step past 1 still lands exactly on
                // minTimeBetweenObstacles.
                currentTimeBetweenObstacles = Mathf.Lerp(maxTimeBetweenObstacles, minTimeBetweenObstacles, progressionPercentage);
            }
            else
            {            
                progressionPercentage += Time.deltaTime * rate;
                currentCurveValue = progressionCurve.Evaluate(progressionPercentage);
                currentTimeBetweenObstacles = Mathf.Lerp(maxTimeBetweenObstacles, minTimeBetweenObstacles, currentCurveValue);
            }
            yield return null;
        }
    }

    IEnumerator SpawnDestroyableObjectsConstantly()
    {
        while (!gameOver)
        {
            // Real-time wait, so neither slow-down nor a time scale of 0 changes it. The range
            // narrows as progression lowers the bound, for example from 0.5–3 s down to a fixed
            // 0.5 s.
            yield return new WaitForSecondsRealtime(Random.Range(minTimeBetweenObstacles, currentTimeBetweenObstacles));
            // Checked again because the game may have ended during the wait.
            if (!gameOver)
            {
                SpawnDestroyableObject();
            }
        }
    }

    IEnumerator SpawnPowerUpsConstantly()
    {
        while (!gameOver)
        {
            yield return new WaitForSecondsRealtime(Random.Range(minTimeBetweenPowerUps, maxTimeBetweenPowerUps));
            if (!gameOver)
            {
                SpawnPowerUp();
            }
        }
    }

    private Vector3 GetRandomPosition()
    {
        // Random.Range on ints excludes the upper bound, so rInt is 0 or 1. A 0 puts y just below
        // or above the viewport (-0.1 or 1.1) with a random x; a 1 does the same for x, so objects
        // start just past a screen edge.
        int rInt = Random.Range(0, 2);
        float[] possibleValues = { -.1f, 1.1f };
        float xPos = 0f;
        float yPos = 0f;
        float zPos = 0f;

        if (rInt == 0)
        {
            yPos = possibleValues[Random.Range(0, possibleValues.Length)];
            xPos = Random.Range(0f, 1f);
        }
        else
        {
            xPos = possibleValues[Random.Range(0, possibleValues.Length)];
            yPos = Random.Range(0f, 1f);
        }

        // The viewport z is the distance in front of the camera. With a distance of 15 and a size
        // of 3, it falls between 13.5 and 16.5.
        zPos = Random.Range(spawnBoxDistanceFromCamera - (spawnBoxSize / 2), spawnBoxDistanceFromCamera + (spawnBoxSize / 2));

        return mainCamera.ViewportToWorldPoint(new Vector3(xPos, yPos, zPos));
    }

    void SpawnDestroyableObject()
    {
        DestroyableObject currentDestroyableObject = PoolManager.singleton.GetObjectFromPool(destroyableObjects[Random.Range(0, destroyableObjects.Count)]).GetComponent<DestroyableObject>();
        Vector3 randomPosition = GetRandomPosition();
        Quaternion randomRotation = Random.rotation;
        // Aimed straight at the target from the spawn point; the object keeps this direction for
        // its whole flight.
        Vector3 movementDirection = (target.transform.position - randomPosition).normalized;

        currentDestroyableObject.EnableClickableObject(randomPosition, randomRotation, movementDirection);
    }

    void SpawnPowerUp()
    {
        PowerUp currentPowerUp = PoolManager.singleton.GetObjectFromPool(powerUps[Random.Range(0, powerUps.Count)]).GetComponent<PowerUp>();
        Vector3 randomPosition = GetRandomPosition();
        Quaternion randomRotation = Random.rotation;
        Vector3 movementDirection = (target.transform.position - randomPosition).normalized;
        
        currentPowerUp.EnableClickableObject(randomPosition, randomRotation, movementDirection);
    }

    public void AddScore(int amount)
    {
        score += amount;
        if (GameSceneController.singleton != null)
        {
            GameSceneController.singleton.UpdateScoreText(score);
        }
        else
        {
            Debug.LogError("Couldn't find GameplayUIController. We won't update the text");
        }
    }

    private void ActivatePowerUp(PowerUpType powerUpType, float duration)
    {
        switch (powerUpType)
        {
            // A repeat pickup stops the running coroutine and starts a fresh one. The full
            // duration therefore restarts, and the old coroutine cannot clear the flag early.
            case PowerUpType.DOUBLE_SCORE:
                if (doubleScorePowerUpCoroutine == null)
                {
                    doubleScorePowerUpCoroutine = DoubleScorePowerUpCoroutine(duration);
                    StartCoroutine(doubleScorePowerUpCoroutine);
                }
                else
                {
                    StopCoroutine(doubleScorePowerUpCoroutine);
                    doubleScorePowerUpCoroutine = DoubleScorePowerUpCoroutine(duration);
                    StartCoroutine(doubleScorePowerUpCoroutine);
                }
                break;
            case PowerUpType.SLOW_DOWN_TIME:
                if (slowDownTimePowerUpCoroutine == null)
                {
                    slowDownTimePowerUpCoroutine = SlowDownTimePowerUpCoroutine(duration);
                    StartCoroutine(slowDownTimePowerUpCoroutine);
                }
                else
                {
                    StopCoroutine(slowDownTimePowerUpCoroutine);
                    slowDownTimePowerUpCoroutine = SlowDownTimePowerUpCoroutine(duration);
                    StartCoroutine(slowDownTimePowerUpCoroutine);
                }
                break;
            default:
                break;
        }
    }

    private IEnumerator DoubleScorePowerUpCoroutine(float powerUpDuration)
    {
        isDoubleScoreOn = true;
        // Real-time wait, so the power-up lasts its full duration even while time is slowed.
        yield return new WaitForSecondsRealtime(powerUpDuration);
        isDoubleScoreOn = false;
    }

    private IEnumerator SlowDownTimePowerUpCoroutine(float powerUpDuration)
    {
        isSlowDownTimeOn = true;
        // Halving the time scale slows object movement and physics. The wait uses real time, so
        // the effect still lasts its duration in seconds.
        Time.timeScale = .5f;
        yield return new WaitForSecondsRealtime(powerUpDuration);
        isSlowDownTimeOn = false;
        Time.timeScale = 1f;
    }

    public void LoseLife(int amount)
    {
        numberOfLives -= amount;
        // Clamped at 0, and GameOver runs before the text update, so the HUD shows 0. For example,
        // 1 life minus 1 gives 0 and ends the game.
        if (numberOfLives <= 0)
        {
            numberOfLives = 0;
            GameOver();
        }
        if (GameSceneController.singleton != null)
        {
            GameSceneController.singleton.UpdateLivesText(numberOfLives);
        }
        else
        {
            Debug.LogError("Couldn't find GameplayUIController. We won't update the text");
        }
    }

    public void HitTarget()
    {
        LoseLife(1);
    }
    #endregion

    #region Buttons Functions
    public void GoToMenu()
    {
        if (FadeScreenManager.singleton != null)
        {
            FadeScreenManager.singleton.FadeIntoScene(GameSettings.GAME_SCENE, false);
        }
        else
        {
            SceneManager.LoadScene(GameSettings.GAME_SCENE);
        }
    }

    public void RetryGame()
    {
        if (FadeScreenManager.singleton != null)
        {
            // Only differs from the other two buttons by passing true to FadeIntoScene; without a
            // fade manager, all three load the same scene directly.
            FadeScreenManager.singleton.FadeIntoScene(GameSettings.GAME_SCENE, true);
        }
        else
        {
            SceneManager.LoadScene(GameSettings.GAME_SCENE);
        }
    }

    public void GoToHomeScreen()
    {
        if (FadeScreenManager.singleton != null)
        {
            FadeScreenManager.singleton.FadeIntoScene(GameSettings.GAME_SCENE, false);
        }
        else
        {
            SceneManager.LoadScene(GameSettings.GAME_SCENE);
        }
    }

    public void ContinueGame()
    {
        // One revival per round. StartGame clears the flag for the next round.
        if (!continuedGame)
        {
            // Boolean managing
            continuedGame = true;
            gameOver = false;

            // Stop the coroutines
            if (doubleScorePowerUpCoroutine != null)
            {
                StopCoroutine(doubleScorePowerUpCoroutine);
                isDoubleScoreOn = false;
            }
            if (slowDownTimePowerUpCoroutine != null)
            {
                StopCoroutine(slowDownTimePowerUpCoroutine);
                isSlowDownTimeOn = false;
            }

            // The old spawners may still be waiting: stop them before starting new ones
            if (obstaclesSpawnCoroutine != null)
            {
                StopCoroutine(obstaclesSpawnCoroutine);
            }
            // ApplyProgression is not restarted here, so the spawn interval keeps the value it had
            // already reached.
            obstaclesSpawnCoroutine = SpawnDestroyableObjectsConstantly();
            StartCoroutine(obstaclesSpawnCoroutine);

            if (enablePowerUps)
            {
                if (powerUpsSpawnCoroutine != null)
                {
                    StopCoroutine(powerUpsSpawnCoroutine);
                }
                powerUpsSpawnCoroutine = SpawnPowerUpsConstantly();
                StartCoroutine(powerUpsSpawnCoroutine);
            }

            // Modify the number of lives
            numberOfLives++;
            GameSceneController.singleton.UpdateLivesText(numberOfLives);

            // Swipe the panels
            GameSceneController.singleton.ActivateGameHudPanel();

            // Destroy old objects
            for (int i = 0; i < destroyableObjects.Count; i++)
            {
                PoolManager.singleton.DisablePoolObjectList(destroyableObjects[i]);
            }

            // Start the time back
            Time.timeScale = 1f;
        }
    }
    #endregion

    #region Game Over
    public void GameOver()
    {   
        // On the first game over, the spawners are left to exit on their own once they see
        // gameOver after their real-time wait, which keeps ticking at a time scale of 0. After a
        // revival, every coroutine is stopped outright.
        if (!continuedGame)
        {
            // A running slow down would set the time back to 1 behind the game over screen
            if (slowDownTimePowerUpCoroutine != null)
            {
                StopCoroutine(slowDownTimePowerUpCoroutine);
            }
            Time.timeScale = 0f;
        }
        else
        {
            StopAllCoroutines();
            Time.timeScale = 0f;
        }

        // Set before ShowSimpleAd, which reads continuedGame to skip the ad after a revival.
        gameOver = true;
        ShowSimpleAd();

        bool isNewHighscore = false;
        int currentHighscore = SaveSystemManager.GetHighscore();
        // Strictly greater, so tying the highscore is not reported as a new one.
        if (score > currentHighscore)
        {
            isNewHighscore = true;
            SaveSystemManager.SetHighscore(score);
            currentHighscore = score;
        }
        GameSceneController.singleton.UpdateGameOverPanel(score, currentHighscore, isNewHighscore);

        if (SoundManager.singleton != null)
        {
            SoundManager.singleton.PlaySoundFX(SoundManager.singleton.gameOverSound);
        }
        else
        {
            Debug.LogWarning("We have tried to play a sound but the sound manager is null.");
        }
    }

    private void ShowSimpleAd()
    {
        // Check if the game preferences are null or not
        if (GamePreferences.singleton != null)
        {
            if (GamePreferences.singleton.ENABLE_END_OF_LEVEL_UNITY_ADS)
            {
                // Shows an ad on every Nth game counted by the save system. For example, N = 3
                // shows it on games 3, 6 and 9, but never on the game over that follows a revival.
                if (SaveSystemManager.GetNumberOfGamesPlayed() % GamePreferences.singleton.SHOW_ADS_AFTER_NUMBER_OF_GAMES == 0 && !continuedGame)
                {
                    if (AdsManager.singleton != null)
                    {
                        AdsManager.singleton.UNITY_ADS_ShowSimpleVideo();
                    }
                    else
                    {
                        Debug.LogWarning("You have tried to show a simple video ad but the ad manager isn't present here.");
                    }
                }
            }
            else
            {
                Debug.LogWarning("You set the unity ads off in the GamePreferences class.");
            }
        }
        else
        {
            Debug.LogError("We couldn't find the GamePreferences. Either you didn't start from the SplashScene, where it initializes, either you didn't create one.\nWe will use our default values.");

            // Same rule, using the fallback interval from GameSettings.
            if (SaveSystemManager.GetNumberOfGamesPlayed() % GameSettings.SHOW_ADS_AFTER_NUMBER_OF_GAMES == 0 && !continuedGame)
            {
                if (AdsManager.singleton != null)
                {
                    AdsManager.singleton.UNITY_ADS_ShowSimpleVideo();
                }
                else
                {
                    Debug.LogWarning("You have tried to show a simple video ad but the ad manager isn't present here.");
                }
            }
        }
    }
    #endregion

    public void SetTutorialOff()
    {
        isTutorialOn = false;
        GameSceneController.singleton.SetTutorialPanel(isTutorialOn);
        // Starting again raises the games-played count past 1, so this call runs the full game
        // with its spawners.
        StartGame();
    }

    private void OnDrawGizmos()
    {
    }
}
