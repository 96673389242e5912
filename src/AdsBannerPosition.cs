/// <summary>
/// Serializable banner placement, either the bottom or the top of the screen.
/// </summary>
[System.Serializable]
public enum AdsBannerPosition {Bottom, Top}
