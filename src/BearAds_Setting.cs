/*
 * Loads an interstitial at start with a G content rating and reloads one each time an ad closes.
 * _ShowAds counts requests in PlayerPrefs, so the count survives restarts, and shows a loaded ad
 * once the count reaches _AdCount.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class BearAds_Setting : MonoBehaviour {
    public string _AppId_Android;
    public string _AppId_iOS;

    public string _PopUp_Android;
    public string _PopUp_iOS;

    public string _Banner_Android;
    public string _Banner_iOS;

    public string _Vdo_Android;
    public string _Vdo_iOS;

    /// <summary>
    /// Number of _ShowAds calls needed before an ad is shown, compared with the count saved under
    /// "_AdCount".
    /// </summary>
    public int _AdCount;

    private static BearAds_Setting _instance;

    public static BearAds_Setting Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BearAds_Setting>();
            }
            return _instance;
        }
    }

    void Start() {
        DontDestroyOnLoad(gameObject);
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
        }

#if UNITY_IOS
        string AppId = _AppId_iOS;
#else
        string AppId = _AppId_Android;
#endif
        MobileAds.Initialize(AppId);

        RequestInterstitial();
    }

    private InterstitialAd interstitial;

    private void HandleEventHandler2(object sender, System.EventArgs e) {
        RequestRewardBasedVideo();
    }

    private void HandleEventHandler1(object sender, System.EventArgs e) {
        RequestRewardBasedVideo();
    }

    private void RequestInterstitial() {
#if UNITY_IOS
        string adUnitId = Instance._PopUp_iOS;
#else
        string adUnitId = Instance._PopUp_Android;
#endif
        if (interstitial != null) {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);

        // Reloading on close keeps an ad ready for the next request.
        interstitial.OnAdClosed += HandleEventHandler;

        AdRequest request = new AdRequest.Builder()
            .AddExtra("max_ad_content_rating", "G")
            .Build();
        interstitial.LoadAd(request);
    }

    private void HandleEventHandler(object sender, System.EventArgs e) {
        RequestInterstitial();
    }

    int _Ad;
    public void _ShowAds() {
        if (interstitial.IsLoaded()) {
        }
        else {
            RequestInterstitial();
        }


        // With _AdCount 3, saved counts 1 and 2 only rise, and at 3 a loaded ad shows, resets to 0
        // and is saved as 1, so every third call shows.
        _Ad = PlayerPrefs.GetInt("_AdCount", 0);

        if (_Ad >= _AdCount) {
            if (interstitial.IsLoaded()) {
                interstitial.Show();
                _Ad = 0;
            }
            else {
                RequestInterstitial();
            }
        }
        // Runs even when nothing was shown, so an unloaded ad is retried on the next call.
        _Ad++;
        PlayerPrefs.SetInt("_AdCount", _Ad);
    }

    GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;

    private void RequestRewardBasedVideo() {
    }

    public void _ShowVdoAds() {
    }
}
