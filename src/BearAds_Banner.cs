using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Requests a bottom smart banner as soon as it starts and keeps requesting every 5 seconds until
/// one load succeeds.
/// </summary>
public class BearAds_Banner : MonoBehaviour
{
    BannerView bannerView;
    bool _isLoad = false;
    float _TimeCount = 0;
    // Use this for initialization
    public void Start()
    {
        RequestBanner();
    }


    private void RequestBanner()
    {
#if UNITY_IOS
        string adUnitId = BearAds_Setting.Instance._Banner_iOS;
#else
        string adUnitId = BearAds_Setting.Instance._Banner_Android;
#endif
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleEventHandler;
        AdRequest request = new AdRequest.Builder()
            .AddExtra("max_ad_content_rating", "G")
            .Build();
        bannerView.LoadAd(request);


    }
    private void HandleEventHandler(object sender, System.EventArgs e)
    {
        _isLoad = true;
    }
    private void FixedUpdate()
    {
        // Only OnAdLoaded is handled, so a failed load is noticed just by the timer running out.
        if (!_isLoad)
        {
            _TimeCount += Time.deltaTime;
            if (_TimeCount >= 5)
            {
                // Each retry destroys the earlier BannerView before building a new one.
                bannerView.Destroy();
                RequestBanner();
                _TimeCount = 0;
            }
        }
    }

}
