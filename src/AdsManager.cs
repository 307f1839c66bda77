/*
 * Shows Unity Ads through the Advertisement API from one long-lived instance. Awake keeps the
 * first instance across scene loads and destroys every later one, so SharedInstance stays on the
 * first. reklamcek loads the interstitial, video and rewarded placements; each show method then
 * shows its placement only when Advertisement.IsReady says it is ready, and does nothing
 * otherwise. A rewarded video reports its result to HandleRewardedVideoResult, which pays
 * rewardAmount to the OnRewardedVideoCompleted subscriber only for a finished view.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// One instance lives across scene loads; each ad shows only when its placement is ready, and a
/// finished rewarded video hands its reward to OnRewardedVideoCompleted.
/// </summary>
public class AdsManager : MonoBehaviour
{
    [SerializeField] string bannerPlacementId = "banner";
    [SerializeField] string interstitialPlacementId = "interstitial";
    [SerializeField] string videoPlacementId = "video";
    [SerializeField] string rewardedVideoPlacementId = "rewardedVideo";
    [SerializeField] int rewardAmount = 100;

    public System.Action<int> OnRewardedVideoCompleted;


    #region SINGLETON PATTERN
    static AdsManager _instance;

    public static AdsManager SharedInstance
    {
        get { return _instance; }
    }
    #endregion


    #region UNITY CALLBACKS
    void Awake()
    {
        //Singleton
        if (_instance == null)
        {
            _instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Any later instance is destroyed at once, together with its GameObject.
            DestroyImmediate(gameObject);
        }
    }
    #endregion


    public void ShowBanner()
    {
        Advertisement.Banner.Show(bannerPlacementId);
    }

    public void reklamcek()
    {
        Advertisement.Load(interstitialPlacementId);
        Advertisement.Load(videoPlacementId);
        Advertisement.Load(rewardedVideoPlacementId);
    }

    public void ShowAds()
    {
        ShowInterstitialAds();
    }

    public void ShowInterstitialAds()
    {
        ShowIfReady(interstitialPlacementId);
    }

    public void ShowVideoInterstitialAds()
    {
        ShowIfReady(videoPlacementId);
    }

    public void ShowRewardedVideoAds()
    {
        if (Advertisement.IsReady(rewardedVideoPlacementId))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleRewardedVideoResult;
            Advertisement.Show(rewardedVideoPlacementId, options);
        }
    }

    void ShowIfReady(string placementId)
    {
        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId);
        }
    }

    void HandleRewardedVideoResult(ShowResult result)
    {
        // Skipped or failed views pay nothing, and neither does a finished one with no subscriber;
        // with the default rewardAmount a finished view pays 100.
        if (result == ShowResult.Finished && OnRewardedVideoCompleted != null)
        {
            OnRewardedVideoCompleted(rewardAmount);
        }
    }
}
