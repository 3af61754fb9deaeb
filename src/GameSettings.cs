/*
 * Shared values read across the game: the scene name, the tags that the click and trigger checks
 * compare against, a layer name, store and more-games addresses per platform, save-key names and
 * the fallback ad interval.
 */
using UnityEngine;

public static class GameSettings
{
    // Scenes
    public static string GAME_SCENE = "GameScene";

    // Tags
    public static string DESTROYABLE_OBJECT_TAG = "DestroyableObject";
    public static string POWERUP_TAG = "PowerUp";
    public static string TARGET_TAG = "Target";

    // Layers
    public static string CLICKABLE_OBJECT_LAYER = "DestroyableObjectLayer";

    // URL related
    public static string URL_ANDROID_GAME = "www.google.com";
    public static string URL_IOS_GAME = "www.google.com";
    public static string URL_WP_GAME = "www.google.com";
    public static string URL_WINDOWS_GAME = "www.google.com";
    public static string URL_WEBGL_GAME = "wwww.google.com";
    public static string URL_MAC_GAME = "www.google.com";
    public static string URL_ANDROID_MORE_GAMES = "http://www.google.com";
    public static string URL_IOS_MORE_GAMES = "http://www.google.com";
    public static string URL_WP_MORE_GAMES = "http://www.google.com";
    public static string URL_WEBGL_MORE_GAMES = "http://www.google.com";
    public static string URL_MAC_MORE_GAMES = "http://www.google.com";
    public static string URL_WINDOWS_MORE_GAMES = "http://www.google.com";

    // Save keys
    public static string LEVEL_DATA_PP = "LEVEL_DATA_PP";
    public static string SOUND_STATE_PP = "SOUND_STATE_PP";
    public static string PLAYER_STATS_PP = "PLAYER_STATS_PP";

    // Other settings
    public static int SHOW_ADS_AFTER_NUMBER_OF_GAMES = 3;
}
