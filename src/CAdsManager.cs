/*
 * Coordinates banner and full-screen ads across a list of providers, with one current provider
 * index for banners and one for interstitials. Start registers a single AdMob provider and
 * subscribes to its load, fail and close events. A failure restarts loading and rotates to the
 * next provider, and a successful load either shows the banner or marks the interstitial ready.
 * Update drives every provider each frame, and the disable methods stop further showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CAdsManager : MonoBehaviour {

    /// <summary>
    /// Callers pass results as an object array; provider events put the provider index in element
    /// 0.
    /// </summary>
    public delegate void ActionWithParam(params object[] aParam);

    public ActionWithParam _oCbInterstitialClosed;

    public static CAdsManager s_oAdsManager;

    private int _iCurBannerProviderID;
    private int _iCurInterstitialProviderID;
    private bool _bInterstitialLoaded;
    private bool _bBannerActive;
    private bool _bInterstitialActive;

    private List<IAdsProvider> _aAdsProvider = new List<IAdsProvider>();

    void Start() {
        s_oAdsManager = gameObject.GetComponent<CAdsManager>();

        _bInterstitialLoaded = false;
        _bBannerActive = true;
        _bInterstitialActive = true;
        _iCurBannerProviderID = 0;
        _iCurInterstitialProviderID = 0;

        int iID = 0;
        CAdMob oAdMob = new CAdMob("YOUR_ADMOB_BANNER_AD_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID", iID);
        initNewAds(oAdMob);
    }

    /// <summary>
    /// The provider's position in this list is the index that the handlers compare with the current
    /// ids, so each provider must report the id that matches its position.
    /// </summary>
    private void initNewAds(IAdsProvider oAds) {
        _aAdsProvider.Add(oAds);
        int iIndex = _aAdsProvider.Count - 1;

        _aAdsProvider[iIndex].BannerHandleOnAdLoaded += onBannerLoaded;
        _aAdsProvider[iIndex].BannerHandleOnAdFailedToLoad += onBannerFailedToLoad;
        _aAdsProvider[iIndex].InterstitialHandleOnAdLoaded += onInterstitialLoaded;
        _aAdsProvider[iIndex].InterstitialHandleOnAdFailedToLoad += onInterstitialFailedToLoad;
        _aAdsProvider[iIndex].InterstitialHandleOnAdClosed += onInterstitialClosed;
    }

    /// <summary>
    /// Hides the current banner, moves the index forward with wraparound and asks the next provider
    /// to load. With three providers at index 2, the index becomes 3, equals Count and wraps to 0.
    /// With a single provider it does nothing.
    /// </summary>
    public void _setNewBannerProvider() {
        if (_aAdsProvider.Count == 1) {
            return;
        }

        _aAdsProvider[_iCurBannerProviderID].hideBanner();

        _iCurBannerProviderID++;
        if (_iCurBannerProviderID == _aAdsProvider.Count) {
            _iCurBannerProviderID = 0;
        }

        _aAdsProvider[_iCurBannerProviderID].startUpdateBanner();
    }

    private void onBannerLoaded(object[] aParam) {
        if (!_bBannerActive) {
            return;
        }

        int iID = (int)aParam[0];
        Debug.Log("NUOVOBANNERCARICATO!!!!! : " + iID);

        // A banner that arrives from a provider that is no longer current is hidden right away.
        if (iID == _iCurBannerProviderID) {
            showBanner();
        } else {
            _aAdsProvider[iID].hideBanner();
        }
    }

    private void onBannerFailedToLoad(object[] aParam) {
        if (!_bBannerActive) {
            return;
        }

        int iID = (int)aParam[0];
        Debug.Log("NUOVOBANNERFALLITO!!!!! : " + iID);

        // The failing provider starts loading again, even when it is not the current one.
        _aAdsProvider[iID].startUpdateBanner();

        if (iID == _iCurBannerProviderID) {
            _setNewBannerProvider();
        }
    }

    public void _setNewInterstitialProvider() {
        if (_aAdsProvider.Count == 1) {
            return;
        }

        _iCurInterstitialProviderID++;
        if (_iCurInterstitialProviderID == _aAdsProvider.Count) {
            _iCurInterstitialProviderID = 0;
        }

        _aAdsProvider[_iCurInterstitialProviderID].startUpdateInterstitial();
    }

    private void onInterstitialLoaded(object[] aParam) {
        if (!_bInterstitialActive) {
            return;
        }

        int iID = (int)aParam[0];
        Debug.Log("NUOVOINTERSTITIALCARICATO!!!!! : " + iID);

        if (iID == _iCurInterstitialProviderID) {
            _bInterstitialLoaded = true;
        }
    }

    private void onInterstitialFailedToLoad(object[] aParam) {
        if (!_bInterstitialActive) {
            return;
        }

        int iID = (int)aParam[0];
        Debug.Log("NUOVOINTERSTITIALFALLITO!!!!! : " + iID);

        _aAdsProvider[iID].startUpdateInterstitial();

        if (iID == _iCurInterstitialProviderID) {
            _setNewInterstitialProvider();
        }
    }

    private void onInterstitialClosed(object[] aParam) {
        Debug.Log("NUOVOINTERSTITIALCHIUSO!!!!!");
        // A new interstitial is requested as soon as one closes, so the next showInterstitial call
        // can find one ready.
        _aAdsProvider[_iCurInterstitialProviderID].RequestInterstitial();

        if (_oCbInterstitialClosed != null) {
            _oCbInterstitialClosed(new object[0]);
        }
    }

    public bool isBannerVisible() {
        return _aAdsProvider[_iCurBannerProviderID].isBannerVisible();
    }

    public float getBannerHeight() {
        return _aAdsProvider[_iCurBannerProviderID].calculateBannerHeight();
    }

    public AdsBannerPosition getBannerPos() {
        return AdsBannerPosition.Bottom;
    }

    public void showBanner() {
        if (!_bBannerActive) {
            return;
        }

        _aAdsProvider[_iCurBannerProviderID].showBanner();
        screen_manager.sizeHandler();
    }

    /// <summary>
    /// If no interstitial is ready, the callback runs at once, so callers continue in either case;
    /// otherwise the callback is stored and onInterstitialClosed runs it.
    /// </summary>
    public void showInterstitial(ActionWithParam cbCompleted) {
        if (_bInterstitialLoaded && _bInterstitialActive) {
            _aAdsProvider[_iCurInterstitialProviderID].showInterstitial();
            _bInterstitialLoaded = false;
            _oCbInterstitialClosed = cbCompleted;
        } else if (cbCompleted != null) {
            cbCompleted(new object[0]);
        }
    }

    public void disableBanner() {
        _bBannerActive = false;
        _aAdsProvider[_iCurBannerProviderID].hideBanner();
        screen_manager.sizeHandler();
    }

    public void disableInterstitial() {
        _bInterstitialActive = false;
        _aAdsProvider[_iCurInterstitialProviderID].hideInterstitial();
    }

    void Update() {
        for (int i = 0; i < _aAdsProvider.Count; i++) {
            _aAdsProvider[i].update();
        }
    }
}
