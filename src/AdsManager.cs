/*
 * Keeps one ad object alive across scene loads and offers a plain video call and a rewarded video
 * call, each of which only logs a warning and returns.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager singleton { get; private set; }

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy, such as one in a reloaded scene, removes itself at once so only the
            // first survives.
            DestroyImmediate(gameObject);
        }
    }

    public void UNITY_ADS_ShowSimpleVideo()
    {
        Debug.LogWarning("You are trying to show an ads but you haven't set the advertisment on or your project isn't switched to a mobile platform.");
        return;
    }

    public void UNITY_ADS_ShowRewardedVideo_To_Continue_Game()
    {
        Debug.LogWarning("You are trying to show an ads but you haven't set the advertisment on or your project isn't switched to a mobile platform.");
        return;
    }

}
