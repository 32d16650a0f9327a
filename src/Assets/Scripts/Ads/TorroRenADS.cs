/*
 * Sets up Unity Ads on Awake when the platform supports it, and offers two ways to show an ad.
 * ShowAdsNow shows one at once, but only if an ad is ready. ShowADS waits one second in a
 * coroutine and then raises a flag; the next OnGUI call picks up that flag and shows an ad with a
 * callback that logs the result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class TorroRenADS : MonoBehaviour
{
    bool isShow = false;

    // Use this for initialization
    void Awake()
    {
        if (Advertisement.isSupported)
        {
            // Initialize Unity Ads.
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
        
    }

    public void ShowADS()
    {
        StartCoroutine("CShow");
    }

    public void ShowAdsNow()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    IEnumerator CShow()
    {
        yield return new WaitForSeconds(1f);
        isShow = true;
    }

    void OnGUI()
    {
        
        if (isShow)
        {
            Debug.LogError("SHOW ADS!");
            // The flag is cleared before Show because OnGUI can run several times per frame, and
            // without this each of those calls would show another ad.
            isShow = false;
            ShowOptions so = new ShowOptions();
            so.resultCallback = delegate(ShowResult result) {
                Debug.Log(result.ToString());
            };
            Advertisement.Show(null, so);
        }
    }
}
