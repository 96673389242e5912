/*
 * Static helpers shared across the game: colours from hex strings, in-place shuffles, time
 * strings, combined renderer bounds, dp-to-pixel conversion and extra PlayerPrefs types. The dp
 * helpers all scale by the screen DPI divided by 160, falling back to 160 when Unity reports a DPI
 * of 0, so one dp equals one pixel on a 160 DPI screen. Bool and long values are stored through
 * PlayerPrefs as an int and a Base64 string, so each getter must be paired with its own setter on
 * the same key.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public static class teldeno_utils {
    
         
     public enum ResolutionType { ldpi, mdpi, hdpi, xhdpi }
         
    private const float DEFAULT_DPI = 160f;

    /// <summary>
    /// The font is loaded from a Resources path; the outline colour is set only when the text has
    /// an Outline component.
    /// </summary>
    public static void setTextProps(Text oText, string szFont, string szColor, string szStrokeColor){
      oText.font            = Resources.Load<Font>(szFont);
      oText.color           = HexToColor(szColor);

      var outline = oText.GetComponent<Outline>();
      if (outline  != null)
      {
          outline.effectColor   = HexToColor(szStrokeColor);
      }
    }

    /// <summary>
    /// Expects at least eight hex digits in RRGGBBAA order with no leading '#'; for example,
    /// "FF000080" gives red at alpha 128, about 0.5. A shorter string throws.
    /// </summary>
    public static Color HexToColor(string hex){
        byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6,2), NumberStyles.HexNumber);
        return new Color32(r,g,b, a);
    }
    
    /// <summary>
    /// Shuffles in place: at step i, an entry from position i onward is swapped into slot i, so
    /// each slot is settled once and is never touched again.
    /// </summary>
    public static void shuffle<T>(T[] array) {
        int n = array.Length;
        for (int i = 0; i < n; i++) {
            int r = i + (int)(UnityEngine.Random.Range(0f, 1f) * (n - i));
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }
    
    /// <summary>
    /// Walks down from the end: it picks k among the first n entries (the int overload of
    /// Random.Range excludes its maximum), decrements n, then swaps that entry into slot n. Lists
    /// of zero or one item are left unchanged.
    /// </summary>
    public static void shuffleList<T>(this IList<T> list) {
        int n = list.Count;
        while (n > 1) {
            int k = (UnityEngine.Random.Range(0, n)) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Uses only the minutes and seconds components, so hours are dropped: 3,725,000 ms is 1 h 2
    /// min 5 s and prints as "02:05".
    /// </summary>
    public static string formatTime(float iMillisec){
        TimeSpan t = TimeSpan.FromMilliseconds(iMillisec);

        string answer = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);    

        return answer;
    }

    /// <summary>
    /// Returns only the seconds part, zero-padded to two digits: 125.7 gives 2 minutes and 5
    /// seconds, and the string "05".
    /// </summary>
    public static string formatTime2(float iSeconds){
        double minutes    = Math.Floor(iSeconds/60);  
        double seconds    = Math.Floor(iSeconds - (minutes*60));
        
        string szSecs = string.Empty;
            
        if(seconds < 10){
            szSecs = szSecs + "0" + seconds;
        }else{
            szSecs +=seconds;
        }

        return szSecs;

    }
	

    /// <summary>
    /// The box starts as a zero-size point at the object's position, so the result always contains
    /// that point; with no renderers it is just that point.
    /// </summary>
    public static Bounds _getMaxBounds(GameObject g) {
      var b = new Bounds(g.transform.position, Vector3.zero);
      foreach (Renderer r in g.GetComponentsInChildren<Renderer>()) {
        b.Encapsulate(r.bounds);
      }
      return b;
    }
    
    /// <summary>
    /// Set by the first ScreenSizeDpUnit call; after that, the cached size is returned unchanged.
    /// </summary>
    private static bool isScreenSizeInitialized = false;
    
    
    
    
    
    /// <summary>
    /// This is device resolution independnet
    /// </summary>
    private static Rect ScreenSize;
    

    /// <summary>
    /// Converting DP unit to pixel
    /// </summary>
    public static Vector2 DpToPixel(this Vector2 vector)
    {
        return new Vector2(vector.x.DpToPixel(), vector.y.DpToPixel());
    } 

    /// <summary>
    /// Converting DP unit to pixel
    /// </summary>
    public static Vector3 DpToPixel(this Vector3 vector)
    {
        return new Vector3(vector.x.DpToPixel(), vector.y.DpToPixel(), vector.z.DpToPixel());
    }

    /// <summary>
    /// Converting DP unit to pixel
    /// </summary>
    public static Rect DpToPixel(this Rect rect)
    {
        return new Rect(rect.x.DpToPixel(), rect.y.DpToPixel(), rect.width.DpToPixel(), rect.height.DpToPixel());
    }

    /// <summary>
    /// Convert from Dp to actual pixel on the screen.
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static int DpToPixel(this int dp)
    {
        // Adding 0.5 before the cast rounds positive results to the nearest integer: at 320 DPI
        // the scale is 2, so 10.3 dp becomes 21 pixels.
        return (int)(dp * GetScale() + 0.5f);
    }
    
    /// <summary>
    /// Convert from Dp to actual pixel on the screen.
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static int DpToPixel(this float dp)
    {
        return (int)(dp * GetScale() + 0.5f);
    }
    
    /// <summary>
    /// Converting from pixel to Dp.
    /// This conversion only considered when in actual resolution. (for Unity's executable)
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static int PixelToDp(this int px)
    {
        // Adds 0.5 and then truncates, rounding to the nearest: 1080 pixels at scale 2 gives 540.5,
        // which becomes 540 dp.
        return (int)((px / GetScale()) + 0.5f);
    }

    /// <summary>
    /// Converting from pixel to Dp.
    /// This conversion only considered when in actual resolution. (for Unity's executable)
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static int PixelToDp(this float px)
    {
        return (int)((px / GetScale()) + 0.5f);
    }
    
    
    /// <summary>
    /// Returns a copy of this GUIStyle with its metrics transformed to pixels.
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static GUIStyle DpToPixel(this GUIStyle style)
    {
        // Works on a new GUIStyle built from the given one and converts every size field,
        // including the font size.
        GUIStyle result = new GUIStyle(style);
        result.border = result.border.DpToPixel();
        result.padding = result.padding.DpToPixel();
        result.margin = result.margin.DpToPixel();
        result.overflow = result.overflow.DpToPixel();
        result.contentOffset = result.contentOffset.DpToPixel();
        result.fixedWidth = result.fixedWidth.DpToPixel();
        result.fixedHeight = result.fixedHeight.DpToPixel();
        result.fontSize = result.fontSize.DpToPixel();
        return result;
    }
    
    /// <summary>
    /// Facilitates converting the RectOffset to the pixels.
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static RectOffset DpToPixel(this RectOffset rectOffset)
    {
        return new RectOffset(rectOffset.left.DpToPixel(), rectOffset.right.DpToPixel(), rectOffset.top.DpToPixel(), rectOffset.bottom.DpToPixel());
    }

    /// <summary>
    /// Current device screen size in dp unit
    /// </summary>
    public static Rect ScreenSizeDpUnit()
    {
        if (!isScreenSizeInitialized)
        {
            ScreenSize = new Rect(0, 0, Screen.width.PixelToDp(), Screen.height.PixelToDp());
            isScreenSizeInitialized = true;
        }

        return ScreenSize;
    }

    /// <summary>
    /// Returns current device resolution type
    /// Use this method only for Unity GUIs.
    /// </summary>
    public static ResolutionType GetResolutionType()
    {
        // The bounds are exclusive, so 240 DPI (ratio exactly 1.5) is hdpi, not xhdpi. A reported
        // DPI of 0 counts as 160 and gives mdpi.
        float ratio = GetDPI() / DEFAULT_DPI;
        ResolutionType resType;

        if (ratio > 1.5f)
        {
            resType = ResolutionType.xhdpi;
        }
        else if (ratio > 1f)
        {
            resType = ResolutionType.hdpi;
        }
        else if (ratio > 0.75f)
        {
            resType = ResolutionType.mdpi;
        }
        else
        {
            resType = ResolutionType.ldpi;
        }
       
        return resType;
    }
    
    /// <summary>
    /// Get DPI for calculatation
    /// If fail to get DPI from Unity, it will return default 160 DPI
    /// Use this method only for Unity GUIs.
    /// </summary>
    private static float GetDPI()
    {
        return (Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi);
    }

    private static float GetScale()
    {
        return GetDPI() / DEFAULT_DPI;
    }

    public static float DeviceDiagonalSizeInInches()
    {
        // Width and height in inches are the pixel counts divided by Screen.dpi, and the diagonal
        // follows from Pythagoras: 1080 by 1920 at 480 DPI gives 2.25 by 4 inches, about 4.59
        // inches across.
        float screenWidth    = Screen.width   / Screen.dpi;
        float screenHeight   = Screen.height  / Screen.dpi;
        float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

        return diagonalInches;
    }
    
    public static void PlayerPrefsSetBool(string key, bool state) 
    {
        var value = state ? 1 : 0;
        PlayerPrefs.SetInt(key, value);
    }

    public static bool PlayerPrefsGetBool(string key)
    {
        // A missing key reads as 0 and returns false; any stored value other than 1 also returns
        // false.
        var value = PlayerPrefs.GetInt(key);
        if (value == 1) 
        {
            return true;
        }

        return false;
    }

    public static void PlayerPrefsSetLong(string key, long x)
    {
        // PlayerPrefs has no 64-bit integer type, so the long's eight bytes, in the machine's byte
        // order, are Base64-encoded into a 12-character string.
        byte[] bytes = System.BitConverter.GetBytes(x);
        string encodedString = System.Convert.ToBase64String(bytes);
        PlayerPrefs.SetString(key, encodedString);
    }

    public static long PlayerPrefsGetLong(string key)
    {
        // A key never saved reads as the encoding of 0.
        string value = PlayerPrefs.GetString(key, System.Convert.ToBase64String(System.BitConverter.GetBytes(0L)));
        // Decodes the string written by PlayerPrefsSetLong back into the same eight bytes.
        byte[] decodedBytes = System.Convert.FromBase64String(value);
        long result = System.BitConverter.ToInt64 (decodedBytes, 0);
        return result;
    }

}
