/*
 * Interface to implement an Ads provider for OneAdsManager 
 */

public interface IAdsProvider
{
	/// <summary>
	/// Every event uses AdsEventHandler, so subscribers receive a params object array whose
	/// contents the implementing provider decides.
	/// </summary>
	event AdsEventHandler BannerHandleOnAdLoaded;
	event AdsEventHandler BannerHandleOnAdFailedToLoad;
	event AdsEventHandler InterstitialHandleOnAdLoaded;
	event AdsEventHandler InterstitialHandleOnAdFailedToLoad;
	event AdsEventHandler InterstitialHandleOnAdClosed;

	/// <summary>
	/// The interface fixes no call order among these methods; any sequencing is left to each
	/// implementation.
	/// </summary>
	float calculateBannerHeight();
	void startUpdateBanner();
	void startUpdateInterstitial();
	void RequestBanner();
	void RequestInterstitial();
	void showBanner();
	void showInterstitial();
	void hideBanner();
	void hideInterstitial();
	bool isBannerVisible();
	void update();
}
