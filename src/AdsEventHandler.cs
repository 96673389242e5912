/**
 * Delegate to handle Ads events
 */
public delegate void AdsEventHandler(params object[] aParam);
