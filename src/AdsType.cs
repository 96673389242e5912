/**
 * Type of Ads providers
 */  
[System.Serializable]
public enum AdsType {ADMOB, FACEBOOK}
