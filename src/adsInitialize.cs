/*
 * Starts the Heyzap SDK when the object starts and shows a banner at the top.
 */
using UnityEngine;
using Heyzap;

public class adsInitialize : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = "top" });
    }
}
