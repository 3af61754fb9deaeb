/*
 * Stores player stats as one JSON text under a single PlayerPrefs key, shaped as a PlayerData
 * object holding NumberOfGamesPlayed and Highscore. Each update parses the stored text, changes
 * one field, writes the whole text back and saves at once. Updates and reads need the key to exist
 * first; without it they log an error, updates write nothing, and reads return 0.
 */
using SimpleJSON;
using UnityEngine;

public static class SaveSystemManager
{
    public static void InitializePlayerData()
    {
        // Assigning through the indexers on this empty object creates the nested PlayerData node
        // and its fields.
        var currentPlayerData = JSON.Parse("{}");

        //personal info of the player
        currentPlayerData["PlayerData"]["NumberOfGamesPlayed"].AsInt = 0;

        //player statistics
        currentPlayerData["PlayerData"]["Highscore"].AsInt = 0;
       
        PlayerPrefs.SetString(GameSettings.PLAYER_STATS_PP, currentPlayerData.ToJSON(1));
        PlayerPrefs.Save();

        //just to make sure that player data is working
        Debug.Log("Initialized player data: " + PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));
    }

    /// <summary>
    /// Adds value to the stored count, so a stored 3 with value 1 becomes 4; a negative value
    /// lowers it.
    /// </summary>
    public static void AddGamesPlayedPlayerData(int value)
    {
        if (PlayerPrefs.HasKey(GameSettings.PLAYER_STATS_PP))
        {
            //getting the old one
            var currentPlayerData = JSON.Parse(PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));

            //updating it
             currentPlayerData["PlayerData"]["NumberOfGamesPlayed"].AsInt += value;

            //setting it back
            PlayerPrefs.SetString(GameSettings.PLAYER_STATS_PP, currentPlayerData.ToJSON(1));
            PlayerPrefs.Save();

            Debug.Log("Saved player data: " + PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));
        }
        else
        {
            // The key is not created here, so the count stays missing until the player data has
            // been initialized.
            Debug.LogError("You are trying to get info from player data but the player prefs is null is not initialized");
        }
    }

    public static int GetNumberOfGamesPlayed()
    {
        if (PlayerPrefs.HasKey(GameSettings.PLAYER_STATS_PP))
        {
            var currentPlayerData = JSON.Parse(PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));
            return currentPlayerData["PlayerData"]["NumberOfGamesPlayed"].AsInt;
        }
        Debug.LogError("You are trying to get info from player data but the player prefs is null is not initialized");
        // 0 is also the first stored value, so the result alone can't tell a missing save from a
        // fresh one.
        return 0;

    }

    /// <summary>
    /// Overwrites Highscore without comparing it to the stored value, so the caller must check that
    /// the new score is higher.
    /// </summary>
    public static void SetHighscore(int newHighscore)
    {
        if (PlayerPrefs.HasKey(GameSettings.PLAYER_STATS_PP))
        {
            //getting the old one
            var currentPlayerData = JSON.Parse(PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));

            //updating it
            currentPlayerData["PlayerData"]["Highscore"].AsInt = newHighscore;

            //setting it back
            PlayerPrefs.SetString(GameSettings.PLAYER_STATS_PP, currentPlayerData.ToJSON(1));
            PlayerPrefs.Save();

            Debug.Log("Saved player data: " + PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));
        }
        else
        {
            Debug.LogError("You are trying to get info from player data but the player prefs is null is not initialized");
        }
    }
    
    public static int GetHighscore()
    {
        if (PlayerPrefs.HasKey(GameSettings.PLAYER_STATS_PP))
        {
            var currentPlayerData = JSON.Parse(PlayerPrefs.GetString(GameSettings.PLAYER_STATS_PP));
            return currentPlayerData["PlayerData"]["Highscore"].AsInt;
        }
        Debug.LogError("You are trying to get info from player data but the player prefs is null is not initialized");
        return 0;

    }

}
