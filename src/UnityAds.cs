/*
 * Wraps Unity Ads and Google Mobile Ads. Start initializes only the AdMob SDK, while Initialize
 * sets up both SDKs. WatchInter shows the interstitial placement. WatchAd forwards to
 * ShowRewarded, which shows the rewarded placement and maps its result to the caller's success or
 * failure callback.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    const string RewardedId = "rewardedVideo";
    const string InterId = "interst";
    const string GameId = "YOUR_UNITY_GAME_ID";

    private string appId = "YOUR_ADMOB_APP_ID";

    // Start is called before the first frame update
    void Start()
    {
        MobileAds.Initialize(appId);
    }

    public void Initialize()
    {
        Advertisement.Initialize(GameId);
        MobileAds.Initialize(appId);
    }

    public void WatchInter()
    {
        Advertisement.Show(InterId);
    }

    public void WatchAd(Action onSuccess, Action onFail = null)
    {
        // A null onSuccess shows no ad and does not call onFail either.
        if (onSuccess == null)
        {
            Debug.Log("OnSuccess has no listners!");
        }
        else
        {
            ShowRewarded(onSuccess, onFail);
        }
    }

    private void ShowRewarded(Action onSuccess, Action onFail = null)
    {
        // Until Initialize has run, isInitialized stays false, so every rewarded request goes
        // straight to the failure path.
        if (Advertisement.isInitialized && Advertisement.IsReady(RewardedId))
        {
            ShowOptions so = new ShowOptions
            {
                resultCallback = (result) =>
                    {
                        // Only a fully watched ad counts as success; Skipped and Failed both reach
                        // onFail.
                        if (result == ShowResult.Finished)
                        {
                            if (onSuccess != null)
                            {
                                onSuccess.Invoke();
                            }
                        }
                        else
                        {
                            if (onFail != null)
                            {
                                onFail.Invoke();
                            }
                        }
                    }
            };
            Advertisement.Show(RewardedId, so);
        }
        else
        {
            // With no onFail supplied the failure is silent, not even logged.
            if (onFail != null)
            {
                Debug.Log("Ad Fails");
                onFail.Invoke();
            }
        }
    }
}
