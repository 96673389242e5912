/*
 * Checks the support code outside the board: the language tables, colour, time and screen-density
 * conversions, stored preferences, shuffling and the text button. The language test uses
 * reflection to set every public static string of the language class that is not a constant to
 * null before each language is set. A text that a language leaves unset then shows up as null
 * instead of keeping the previous language's value. The remaining tests trace fixed inputs to
 * known results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Chess.Tests
{
    public class LibraryTests : World
    {
        [Fact]
        public void LangHasSevenLanguagesAndFallsBackToEnglish()
        {
            Assert.Equal(7, CLang.s_aLanguages.Length);
            Assert.Equal("english", CLang.s_aLanguages[0]);
            List<string> aTitles = new List<string>();
            // Only static string fields that can be assigned count as texts; literal constants are
            // left out because reflection cannot set them.
            FieldInfo[] aTexts = typeof(CLang).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string) && !f.IsLiteral).ToArray();
            foreach (string szLang in CLang.s_aLanguages) {
                foreach (FieldInfo oText in aTexts) {
                    // Clearing every text first is what lets the null check below catch texts that
                    // the language leaves unset.
                    oText.SetValue(null, null);
                }
                CLang.setLanguage(szLang);
                Assert.Equal(szLang, CMain.s_szLang);
                aTitles.Add(CLang.TEXT_GAME_MODE);
                // Every language sets every text.
                Assert.Empty(aTexts.Where(f => f.GetValue(null) == null).Select(f => szLang + " " + f.Name));
            }
            // Seven distinct titles show that no language reuses another's table.
            Assert.Equal(7, aTitles.Distinct().Count());

            // Unknown names, wrong case ("Italian"), empty and null all fall back to English.
            foreach (string szLang in new[] { "japanese", "Italian", "", null }) {
                CLang.setLanguage(szLang);
                Assert.Equal("english", CMain.s_szLang);
                Assert.Equal("GAME MODE", CLang.TEXT_GAME_MODE);
            }
        }

        [Fact]
        public void UtilsConvertColoursTimesDpAndPrefsAndShuffleInPlace()
        {
            // The hex string is RRGGBBAA: FF gives red 1, 00 gives green 0, and 80 (128) gives
            // alpha 128/255.
            Color oColor = teldeno_utils.HexToColor("FF000080");
            Assert.Equal(1f, oColor.r);
            Assert.Equal(0f, oColor.g);
            Assert.Equal(128 / 255f, oColor.a, 3);

            // 3725000 ms is 3725 s, which is 1 h 2 min 5 s, and the result "02:05" shows the hours
            // are dropped; formatTime2 keeps only the seconds within the minute, so 125.7 gives
            // "05" and 70 gives "10".
            Assert.Equal("02:05", teldeno_utils.formatTime(3725000));
            Assert.Equal("05", teldeno_utils.formatTime2(125.7f));
            Assert.Equal("10", teldeno_utils.formatTime2(70f));

            // Shuffling only reorders: sorted again, each collection still holds 0 to 19.
            int[] aArray = Enumerable.Range(0, 20).ToArray();
            teldeno_utils.shuffle(aArray);
            Assert.Equal(Enumerable.Range(0, 20), aArray.OrderBy(i => i));
            List<int> aList = Enumerable.Range(0, 20).ToList();
            aList.shuffleList();
            Assert.Equal(Enumerable.Range(0, 20), aList.OrderBy(i => i));

            // The test screen gives a factor of 3: 10 dp is 30 px, 10.3 dp (30.9) becomes 31, and
            // 1080 px is 360 dp; that density is classed as xhdpi.
            Assert.Equal(30, 10.DpToPixel());
            Assert.Equal(31, 10.3f.DpToPixel());
            Assert.Equal(360, 1080.PixelToDp());
            Assert.Equal(teldeno_utils.ResolutionType.xhdpi, teldeno_utils.GetResolutionType());

            // An unset bool reads false and an unset long reads 0. Longs outside the int range,
            // both positive and negative, come back unchanged.
            Assert.False(teldeno_utils.PlayerPrefsGetBool("bool"));
            teldeno_utils.PlayerPrefsSetBool("bool", true);
            Assert.True(teldeno_utils.PlayerPrefsGetBool("bool"));
            teldeno_utils.PlayerPrefsSetBool("bool", false);
            Assert.False(teldeno_utils.PlayerPrefsGetBool("bool"));
            Assert.Equal(0, teldeno_utils.PlayerPrefsGetLong("long"));
            foreach (long lValue in new[] { long.MaxValue - 5, -1234567890123L }) {
                teldeno_utils.PlayerPrefsSetLong("long", lValue);
                Assert.Equal(lValue, teldeno_utils.PlayerPrefsGetLong("long"));
            }
        }

        [Fact]
        public void TextButtonLimitsAndAlignsItsTextAndFiresOnRelease()
        {
            // Builds the hierarchy the button works with: a collider on the root and a
            // text_h2/Text child that has Text and Outline components.
            GameObject oButton = new GameObject("TextButton");
            oButton.AddComponent<BoxCollider2D>();
            GameObject oH2 = new GameObject("text_h2");
            oH2.transform.SetParent(oButton.transform);
            GameObject oText = new GameObject("Text");
            oText.transform.SetParent(oH2.transform);
            oText.AddComponent<Text>();
            oText.AddComponent<Outline>();
            CTextButton oTextButton = oButton.AddComponent<CTextButton>();

            // With no limit set, 55 characters are cut to 40, and centred text leaves the button
            // at x 0.
            oTextButton.setText(new string('x', 55), "center");
            Assert.Equal(new string('x', 40), oText.GetComponent<Text>().text);
            Assert.Equal(0f, oButton.transform.localPosition.x);

            // With a limit of 5 the text becomes "HELLO". The collider width is the text's
            // preferred width divided by 100, and left alignment moves the button right by half
            // that width.
            oTextButton.setCharacterLimit(5);
            oTextButton.setText("HELLO WORLD", "left");
            Assert.Equal("HELLO", oText.GetComponent<Text>().text);
            float fWidth = oButton.GetComponent<BoxCollider2D>().size.x;
            Assert.Equal(oText.GetComponent<Text>().preferredWidth / 100, fWidth, 4);
            Assert.Equal(fWidth / 2, oButton.transform.localPosition.x, 4);
            // Right alignment moves the button the same half width to the left instead.
            oTextButton.setText("HELLO", "right");
            Assert.Equal(-fWidth / 2, oButton.transform.localPosition.x, 4);

            int iReleased = 0;
            // The extra argument 7 reaches the listener on release, and the press sound is logged
            // together with the current listener volume.
            oTextButton.addEventListener(CGfxButton.ON_MOUSE_RELEASE, a => iReleased += (int)a[0], 7);
            Tap("TextButton");
            Assert.Equal(7, iReleased);
            Assert.Equal("Sound: press_button, listener volume 1", UnityHost.Log.Last());
        }
    }
}
