/*
 * Drives the game's ad code through the host loop and checks its effects in UnityHost.Log,
 * PlayerPrefs and private fields read by reflection. Requests pulls the elapsed time printed with
 * each ad request out of the log, and Run steps a standalone CAdMob alongside host frames.
 * Together they check banner and interstitial display, the retry back-off of failed loads, the
 * every-third-request interstitial count and the banner reload timing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

namespace Chess.Tests
{
    public class AdsTests : World
    {
        private const string SHOWN = "Ad interstitial YOUR_ADMOB_INTERSTITIAL_ID shown";

        /// <summary>The elapsed times printed at each request ("REQUEBAN:0.1166667") since a log line.</summary>
        private static float[] Requests(string szTag, int iFrom)
        {
            // Reads from index iFrom on, so earlier requests in the shared log are skipped; a line
            // whose text after the tag is not a number makes float.Parse throw.
            return UnityHost.Log.Skip(iFrom).Where(s => s.StartsWith(szTag)).Select(s => float.Parse(s.Substring(szTag.Length))).ToArray();
        }

        /// <summary>
        /// Runs about fSeconds * 60 frames and calls update before each one, since this CAdMob is
        /// not attached to any scene object.
        /// </summary>
        private static void Run(CAdMob oAd, float fSeconds)
        {
            for (int i = 0; i < fSeconds * 60; i++) {
                oAd.update();
                UnityHost.Frame();
            }
        }

        [Fact]
        public void BannerShowsAndLiftsBottomControlsInterstitialCallsBackWhenClosed()
        {
            CAdsManager oAds = CAdsManager.s_oAdsManager;
            Assert.InRange(Requests("REQUEBAN:", 0)[0], 0.1f, 0.12f);
            Assert.True(Logged("Ad banner YOUR_ADMOB_BANNER_AD_UNIT_ID shown"));
            Assert.True(oAds.isBannerVisible());

            List<string> aCalls = new List<string>();
            oAds.showInterstitial(a => aCalls.Add("first"));
            // The second call comes while the first interstitial is still open, so its callback
            // runs at once; the first callback only runs after it closes within the following 0.1
            // s.
            Assert.True(Logged("Ad interstitial YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID shown"));
            oAds.showInterstitial(a => aCalls.Add("none ready"));
            Assert.Equal(new[] { "none ready" }, aCalls);
            Wait(0.1f);
            Assert.Equal(new[] { "none ready", "first" }, aCalls);
            // Turning the interstitials off leaves the banner on screen.
            oAds.disableInterstitial();
            Assert.True(oAds.isBannerVisible());

            // The lift applied by anchorElement has to equal the banner height, because
            // disableBanner moves the control down by exactly that much.
            Transform oControl = new GameObject("control").transform;
            oControl.localPosition = new Vector3(0, -9, 0);
            screen_manager.anchorElement(oControl, TextAnchor.LowerCenter);
            float fLifted = oControl.localPosition.y;
            float fHeight = oAds.getBannerHeight();
            oAds.disableBanner();
            Assert.True(fHeight > 0);
            Assert.Equal(fLifted - fHeight, oControl.localPosition.y, 3);
        }

        [Fact]
        public void AdMobRetryDelayDoublesUpToTenSecondsAndIsResetByALoad()
        {
            // Empty IDs make every load fail, and each failure handler starts the next request.
            CAdMob oAd = new CAdMob("", "", 0);
            oAd.BannerHandleOnAdFailedToLoad += a => oAd.startUpdateBanner();
            oAd.InterstitialHandleOnAdFailedToLoad += a => oAd.startUpdateInterstitial();
            // Worked sum: the first eight requests come 0.1 s to 22.7 s in, all within the 30 s
            // run. The ninth, at 32.7 s, falls in the 5 s run after the IDs are set, so it loads.
            // The restarted request then waits 0.1 s again.
            int iFrom = UnityHost.Log.Count;
            Run(oAd, 30);
            typeof(CAdMob).GetField("_szBannerID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oAd, "banner");
            typeof(CAdMob).GetField("_szInterstitialID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(oAd, "interstitial");
            Run(oAd, 5);
            oAd.startUpdateBanner();
            oAd.startUpdateInterstitial();
            Run(oAd, 0.2f);

            float[] aExpected = { 0.1f, 0.2f, 0.4f, 0.8f, 1.6f, 3.2f, 6.4f, 10f, 10f, 0.1f };
            foreach (string szTag in new[] { "REQUEBAN:", "REQUEINTERST:" }) {
                float[] aDelays = Requests(szTag, iFrom);
                Assert.Equal(aExpected.Length, aDelays.Length);
                for (int i = 0; i < aExpected.Length; i++) {
                    // The extra 0.02 s allows for whole-frame steps.
                    Assert.InRange(aDelays[i], aExpected[i], aExpected[i] + 0.02f);
                }
            }
        }

        [Fact]
        public void EveryThirdAdRequestShowsTheInterstitialAgainOnceItIsClosed()
        {
            StartGame();
            // The counts run 1 at game start and 2 after exit. The next call shows nothing and the
            // one after shows and resets to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("_AdCount"));
            Tap("Interface/but_exit");
            Assert.Equal(2, PlayerPrefs.GetInt("_AdCount"));
            BearAds_Setting.Instance._ShowAds();
            Assert.False(Logged(SHOWN));
            BearAds_Setting.Instance._ShowAds();
            Assert.True(Logged(SHOWN));
            Assert.Equal(1, PlayerPrefs.GetInt("_AdCount"));

            // Waiting lets the open interstitial close before setting the count to 3 forces
            // another show.
            Wait(0.1f);
            PlayerPrefs.SetInt("_AdCount", 3);
            BearAds_Setting.Instance._ShowAds();
            Assert.Equal(2, UnityHost.Log.Count(s => s == SHOWN));
        }

        [Fact]
        public void BearBannerIsRequestedEveryFiveSecondsUntilOneLoads()
        {
            // A banner that starts before the settings reads their instance first, which the
            // settings then keep.
            Object.Destroy(Find("AdsSetting"));
            // The banner is added before the settings so it reads the settings instance first.
            Wait(0.1f);
            BearAds_Banner oBanner = new GameObject("banner").AddComponent<BearAds_Banner>();
            new GameObject("settings").AddComponent<BearAds_Setting>();
            FieldInfo oView = typeof(BearAds_Banner).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance);
            Wait(0.1f);
            BannerView oFirst = (BannerView)oView.GetValue(oBanner);
            // About 4.9 s after creation, the failed first view is still in place and hidden.
            Wait(4.8f);
            Assert.Same(oFirst, oView.GetValue(oBanner));
            Assert.False(oFirst.IsVisible);

            BearAds_Setting.Instance._Banner_Android = "banner";
            // Once an ID is set, the next request after the 5 s mark destroys the old view and
            // shows a new one. Six more seconds pass with no further reload.
            Wait(0.2f);
            BannerView oSecond = (BannerView)oView.GetValue(oBanner);
            Assert.NotSame(oFirst, oSecond);
            Assert.True((bool)typeof(AdBase).GetField("_destroyed", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oFirst));
            Assert.True(oSecond.IsVisible);
            Wait(6);
            Assert.Same(oSecond, oView.GetValue(oBanner));
        }
    }
}
