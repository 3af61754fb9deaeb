/*
 * On wake, writes default sound state and player stats into PlayerPrefs only when their keys are
 * absent, so existing saves stay untouched.
 */
using UnityEngine;

public class InitializeManager : MonoBehaviour
{
    private void Awake()
    {
        if(!PlayerPrefs.HasKey(GameSettings.SOUND_STATE_PP))
        {
            InitializeSoundState(); 
        }

        if(!PlayerPrefs.HasKey(GameSettings.PLAYER_STATS_PP))
        {
            SaveSystemManager.InitializePlayerData();
        }
    }

    private void InitializeSoundState()
    {
        // Stores 1 as the first sound state value and saves to disk right away.
        PlayerPrefs.SetInt(GameSettings.SOUND_STATE_PP, 1);
        PlayerPrefs.Save();
        
        //just to make sure that the initialization works
        Debug.Log("Initialized sound state. Sound state: " + PlayerPrefs.GetInt(GameSettings.SOUND_STATE_PP));
    }
}
