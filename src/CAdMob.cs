/*
 * Wraps the Google Mobile Ads banner and interstitial behind IAdsProvider, re-raising each ad
 * event with the provider id. Loading is driven by update, which the caller runs each frame. While
 * a start flag is set, update adds Time.deltaTime and, once the total passes the current
 * threshold, clears the flag and requests the ad. A failed load doubles that threshold up to 10
 * seconds and a successful load resets it to 0.1. Another request needs startUpdateBanner or
 * startUpdateInterstitial to set the flag again. The banner starts hidden and is shown or hidden
 * only through showBanner and hideBanner.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class CAdMob : IAdsProvider
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it without subscribers does not throw.
    /// </summary>
    public event AdsEventHandler BannerHandleOnAdLoaded = delegate (object[] args) { };
    public event AdsEventHandler BannerHandleOnAdFailedToLoad = delegate (object[] args) { };
    public event AdsEventHandler BannerHandleOnAdOpening = delegate (object[] args) { };
    public event AdsEventHandler BannerHandleOnAdClosed = delegate (object[] args) { };
    public event AdsEventHandler BannerHandleOnAdLeavingApplication = delegate (object[] args) { };

    public event AdsEventHandler InterstitialHandleOnAdLoaded = delegate (object[] args) { };
    public event AdsEventHandler InterstitialHandleOnAdFailedToLoad = delegate (object[] args) { };
    public event AdsEventHandler InterstitialHandleOnAdOpening = delegate (object[] args) { };
    public event AdsEventHandler InterstitialHandleOnAdClosed = delegate (object[] args) { };
    public event AdsEventHandler InterstitialHandleOnAdLeavingApplication = delegate (object[] args) { };
    
    private string _szBannerID;
    private string _szInterstitialID;
    /// <summary>
    /// Bounds in seconds for the request delay: it starts at the minimum, doubles on each failed
    /// load and is capped at the maximum.
    /// </summary>
    private float _fActivationMinTimeLimit;
    private float _fActivationMaxTimeLimit;

    /// <summary>
    /// Seconds that update has counted since the timer was last reset.
    /// </summary>
    private float _fBannerActivationCounter;
    private float _fBannerActivationTimeThreshold;
    private float _fInterstitialActivationCounter;
    private float _fInterstitialActivationTimeThreshold;

    /// <summary>
    /// Mirrors the last show or hide, so repeated calls do not reach the banner view.
    /// </summary>
    private bool _bBannerShown;
    private bool _bStartUpdateBanner;
    private bool _bStartUpdateInterstitial;
    public BannerView _oBannerView;
    public InterstitialAd _oInterstitial;
    private AdPosition _oBannerPosition;
    int _iProviderID;


    /// <summary>
    /// Both ads are scheduled at once; the first requests go out after update has counted past 0.1
    /// seconds.
    /// </summary>
    public CAdMob(string szBannerID, string szInterstitialID, int iProviderID)
    {
        _szBannerID = szBannerID;
        _szInterstitialID = szInterstitialID;
        _bBannerShown = false;
        _iProviderID = iProviderID;
        
        _fActivationMinTimeLimit = 0.1f;
        _fActivationMaxTimeLimit = 10.0f;

        _fBannerActivationCounter = 0.0f;
        _fBannerActivationTimeThreshold = _fActivationMinTimeLimit;
        _fInterstitialActivationCounter = 0.0f;
        _fInterstitialActivationTimeThreshold = _fActivationMinTimeLimit;

        startUpdateBanner();
        startUpdateInterstitial();
    }

    /// <summary>
    /// Only arms the timer; the request itself is made in update.
    /// </summary>
    public void startUpdateBanner()
    {
        _bStartUpdateBanner = true;
    }
    public void startUpdateInterstitial()
    {
        _bStartUpdateInterstitial = true;
    }

    /// <summary>
    /// Returns the banner height in canvas units. A dp height chosen by orientation and device size
    /// is turned into pixels, then scaled by the canvas-to-screen ratio. For example, in portrait,
    /// 50 dp at 100 px on a 2000 px tall screen with a canvas height of 1280 gives 1280 * 100 /
    /// 2000 = 64.
    /// </summary>
    public float calculateBannerHeight()
    {
        float fBoxHeight = 0.0f;

        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            // Devices over 6.5 inches diagonal get 90 dp; smaller ones get 32 dp in landscape and
            // 50 dp in portrait.
            if (teldeno_utils.DeviceDiagonalSizeInInches() > 6.5)
            {
                fBoxHeight = teldeno_utils.DpToPixel(90);
            }
            else
            {
                fBoxHeight = teldeno_utils.DpToPixel(32);
            }

            // In landscape the ratio uses screen and canvas widths instead of heights.
            float fPixelConversion = fBoxHeight / Screen.width;
            fBoxHeight = settings.CANVAS_WIDTH * fPixelConversion;
        }
        else
        {
            if (teldeno_utils.DeviceDiagonalSizeInInches() > 6.5)
            {
                fBoxHeight = teldeno_utils.DpToPixel(90);
            }
            else
            {
                fBoxHeight = teldeno_utils.DpToPixel(50);
            }
            float fPixelConversion = fBoxHeight / Screen.height;
            fBoxHeight = settings.CANVAS_HEIGHT * fPixelConversion;
        }

        return fBoxHeight;
    }
    
    /// <summary>
    /// Builds a new bottom smart banner, loads it and hides it at once, so it appears only after
    /// showBanner. Each call creates a new BannerView with its own handlers.
    /// </summary>
    public void RequestBanner()
    {
        string adUnitId = _szBannerID;

        _oBannerPosition = AdPosition.Bottom;
        
        _oBannerView = new BannerView(adUnitId, AdSize.SmartBanner, _oBannerPosition);
       
        AdRequest request = new AdRequest.Builder()
        .AddTestDevice(AdRequest.TestDeviceSimulator)                       // Simulator.
        .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
        .Build();

        _oBannerView.LoadAd(request);
       
        _oBannerView.Hide();        //first hide it untill the show call
        
        _oBannerView.OnAdLoaded += (object sender, System.EventArgs args) =>
        {
            // A success resets the request delay to the minimum for the next scheduled request.
            _fBannerActivationTimeThreshold = _fActivationMinTimeLimit;
            BannerHandleOnAdLoaded(_iProviderID);

        };
        
        _oBannerView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
        {
            // The delay grows 0.1, 0.2, 0.4 and so on up to 6.4; the next doubling, 12.8, is
            // capped to 10.
            _fBannerActivationTimeThreshold *= 2.0f;
            if (_fBannerActivationTimeThreshold >= _fActivationMaxTimeLimit)
            {
                _fBannerActivationTimeThreshold = _fActivationMaxTimeLimit;
            }
            BannerHandleOnAdFailedToLoad(_iProviderID);
        };
        
        _oBannerView.OnAdOpening += (object sender, System.EventArgs args) =>
        {
            BannerHandleOnAdOpening(_iProviderID);
        };
        
        _oBannerView.OnAdClosed += (object sender, System.EventArgs args) =>
        {
            BannerHandleOnAdClosed(_iProviderID);
        };
        
        _oBannerView.OnAdLeavingApplication += (object sender, System.EventArgs args) =>
        {
            BannerHandleOnAdLeavingApplication(_iProviderID);
        };
    }
    
    /// <summary>
    /// Same flow as RequestBanner for a new InterstitialAd with its own delay; nothing is shown
    /// until showInterstitial.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = _szInterstitialID;
            
        _oInterstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder()
        .AddTestDevice(AdRequest.TestDeviceSimulator)                       // Simulator.
        .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
        .Build();

        _oInterstitial.LoadAd(request);
        
        _oInterstitial.OnAdLoaded += (object sender, System.EventArgs args) =>
        {
            _fInterstitialActivationTimeThreshold = _fActivationMinTimeLimit;
            InterstitialHandleOnAdLoaded(_iProviderID);
        };
        
        _oInterstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
        {
            _fInterstitialActivationTimeThreshold *= 2.0f;
            if (_fInterstitialActivationTimeThreshold >= _fActivationMaxTimeLimit)
            {
                _fInterstitialActivationTimeThreshold = _fActivationMaxTimeLimit;
            }
            InterstitialHandleOnAdFailedToLoad(_iProviderID);
        };
        
        _oInterstitial.OnAdOpening += (object sender, System.EventArgs args) =>
        {
            InterstitialHandleOnAdOpening(_iProviderID);
        };
        
        _oInterstitial.OnAdClosed += (object sender, System.EventArgs args) =>
        {
            InterstitialHandleOnAdClosed(_iProviderID);
        };
        
        _oInterstitial.OnAdLeavingApplication += (object sender, System.EventArgs args) =>
        {
            InterstitialHandleOnAdLeavingApplication(_iProviderID);
        };
	}
	
	 /// <summary>
	 /// Reaches the view only when changing from hidden, and relies on RequestBanner having created
	 /// _oBannerView.
	 /// </summary>
	 public void showBanner()
    {
        if(!_bBannerShown)
        {
            _bBannerShown = true;
            _oBannerView.Show();
        }
    }
    public void showInterstitial()
    {
        _oInterstitial.Show();
    }
    public void hideBanner()
    {
        if(_bBannerShown)
        {
            _bBannerShown = false;
            _oBannerView.Hide();
        }
    }
    /// <summary>
    /// Destroys the current interstitial object; another RequestInterstitial is needed before it
    /// can be shown again.
    /// </summary>
    public void hideInterstitial()
    {
        _oInterstitial.Destroy();
    }
    public bool isBannerVisible()
    {
        return _bBannerShown;
    }

    /// <summary>
    /// Each timer runs only while its flag is set and fires once. For example, with a 0.4 s
    /// threshold, the request goes out on the first frame where the summed deltaTime passes 0.4,
    /// and then the counter resets and the flag clears.
    /// </summary>
    public void update()
    {
        if(_bStartUpdateBanner)
        {
            _fBannerActivationCounter += Time.deltaTime;
            if(_fBannerActivationCounter > _fBannerActivationTimeThreshold)
            {
                Debug.Log("REQUEBAN:" + _fBannerActivationCounter);
                _fBannerActivationCounter = 0.0f;
                _bStartUpdateBanner = false;
                RequestBanner();
            }
        }
        
        if(_bStartUpdateInterstitial)
        {
            _fInterstitialActivationCounter += Time.deltaTime;
            if(_fInterstitialActivationCounter > _fInterstitialActivationTimeThreshold)
            {
                Debug.Log("REQUEINTERST:" + _fInterstitialActivationCounter);
                _fInterstitialActivationCounter = 0.0f;
                _bStartUpdateInterstitial = false;
                RequestInterstitial();
            }
        }
    }

}
