using UnityEngine;

/// <summary>
/// The settings of the game that the scenes read. It is created in the SplashScene and kept between scenes.
/// Its defaults come from GameSettings.
/// </summary>
public class GamePreferences : MonoBehaviour
{
    public static GamePreferences singleton { get; private set; }

    [Header("Main menu")]
    public bool ENABLE_RATE_BUTTON = true;
    public bool ENABLE_MORE_GAMES_BUTTON = true;
    public string URL_ANDROID_GAME = GameSettings.URL_ANDROID_GAME;
    public string URL_ANDROID_MORE_GAMES = GameSettings.URL_ANDROID_MORE_GAMES;

    [Header("Settings panel")]
    public bool ENABLE_SETTINGS_CONTACT_SECTION = true;
    public string SETTINGS_CONTACT_EMAIL;
    public bool ENABLE_GAMES_PLAYED_SECTION = true;

    [Header("Ads")]
    public bool ENABLE_END_OF_LEVEL_UNITY_ADS = true;
    public int SHOW_ADS_AFTER_NUMBER_OF_GAMES = GameSettings.SHOW_ADS_AFTER_NUMBER_OF_GAMES;

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
}
