using UnityEngine;

/// <summary>
/// Stand-in for the ad network: no ad is shown when the player removed ads, else one line says
/// that an interstitial is shown.
/// </summary>
public class Admob : MonoBehaviour
{
    public void ShowInterstitial()
    {
        if (PlayerPrefsManager.GetDisabledAds() == 1)
        {
            return;
        }

        Debug.Log("[ad] interstitial shown");
    }
}
