/*
 * Checks the conditions the jobs depend on: the daily refill of GIF and editor counts, the
 * spending of the last GIF or MP4 run, dialogs answered with an empty line, the refused licence
 * key and the language-dependent ads. Each test starts the scene with chosen PlayerPrefs strings
 * and reads the results back.
 */
namespace VelsaTra.Tests
{
    using System;
    using UnityEngine;
    using Xunit;

    // The rules the jobs rest on: daily limits, export limits, cancelled dialogs, the licence and the ads.
    public class RuleTests : SceneTest
    {
        [Fact]
        public void DayCheckKeepsTheCountsOnTheSameDayAndRefillsThemAfterADayOrACorruptedDate()
        {
            // The date is written with Convert.ToString and read with Convert.ToDateTime, both in
            // the current culture, so it round-trips.
            string anHourAgo = Convert.ToString(DateTime.Now.AddHours(-1));
            // An hour-old date counts as the same day, so the stored 7 and 4 and the date itself
            // are kept.
            Start(("PlayDate", anHourAgo), ("MLT", "7"), ("EDL", "4"));
            Assert.Equal(7, PlayerPrefs.GetInt("MLT"));
            Assert.Equal(4, M.EditorLimit);
            Assert.Equal(anHourAgo, PlayerPrefs.GetString("PlayDate"));

            // A date two days old refills the counts to 15 and 10 and stores a new date within the
            // last minute.
            Start(("PlayDate", Convert.ToString(DateTime.Now.AddDays(-2))), ("MLT", "0"), ("EDL", "0"));
            Assert.Equal(15, PlayerPrefs.GetInt("MLT"));
            Assert.Equal(10, M.EditorLimit);
            Assert.True(Convert.ToDateTime(PlayerPrefs.GetString("PlayDate")) > DateTime.Now.AddMinutes(-1));

            // An unparseable date is treated like a new day and is overwritten.
            Start(("PlayDate", "not a date"), ("MLT", "2"));
            Assert.Equal(15, PlayerPrefs.GetInt("MLT"));
            Assert.Equal(10, M.EditorLimit);
            Assert.NotEqual("not a date", PlayerPrefs.GetString("PlayDate"));
        }

        [Fact]
        public void TheFifteenthGifOfTheDayShowsBuyProWhenUnregistered()
        {
            Start();
            // Fourteen exports bring the count from 15 to 1 without the buy dialog; the fifteenth
            // reaches 0 and shows it.
            for (int i = 1; i < 15; i++) Type("Manager.SaveGif");
            Assert.False(M.BuyPro.activeSelf);
            Type("Manager.SaveGif");
            Assert.True(M.BuyPro.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("MLT"));
        }

        [Fact]
        public void WithNoRunsLeftTheMp4ButtonOpensTheBuyDialog()
        {
            Start(("RunTime", "0"));
            Type("Manager.StartMovieRecording");
            Assert.True(M.BuyPro.activeSelf);
            Assert.False(M.Mp4Panel.activeSelf);
        }

        [Fact]
        public void CancelledDialogsStartNothing()
        {
            Start();
            // An empty line answers each dialog as cancelled, leaving no texture, sprite, progress
            // or recording, and rotation stays on.
            Type("Manager.OpenFile", "", "Manager.SaveGifWithQuality 2", "", "Manager.SaveScreenshot 0", "", "toggle Multi", "Manager.SaveScreenshot 0", "");
            Assert.Null(M.myTex);
            Assert.Null(VelsaTra.Vs_Editor.Instance.FrontImage.sprite);
            Assert.False(M.progressPanel.activeSelf);
            Assert.False(M.recorder.RecordingS);
            Assert.True(M.bRotate);

            // A cancelled MP4 dialog removes the capture rig, records nothing and spends no run.
            Type("Manager.SetSpin 1", "");
            Assert.False(VRCapture.VRCapture.Instance.gameObject.activeInHierarchy);
            Assert.False(M.movieRecord);
            Wait(0.5f);
            Assert.False(M.progressPanel.activeSelf);
            // Reading with a default of 3 passes whether the key was never written or still holds
            // 3.
            Assert.Equal(3, PlayerPrefs.GetInt("RunTime", 3));
        }

        [Fact]
        public void ASavedLicenceIsRefusedSoTheAdsStay()
        {
            Start(("LicenceKey", "ANY-KEY"));
            // Any stored key reads back as unregistered, so the splash and side ads stay shown.
            Assert.Equal(VelsaTra.vs_Control.ApplicationState.Unregistered, VelsaTra.vs_Control.My_Instance.RetriveData());
            Assert.True(M.ads);
            Assert.True(M.splashPanel.activeSelf);
            Assert.True(M.sideAdPanel.activeSelf);
        }

        [Fact]
        public void GermanAdsHaveNoBannerButSideAndSplashAds()
        {
            // With language 1 there is no banner object, while side and splash ads load and the
            // side ad points to its German address.
            Start(("lang", "1"));
            Wait(0.5f);
            Assert.NotNull(M.sideAd.texture);
            Assert.NotNull(M.mainAd.texture);
            Assert.Null(M.ADS_APPBanner);
            Assert.Null(M.bannerad.texture);
            Assert.Equal("http://ads.invalid/side-de", M.sideAd.GetComponent<ClickableAd>().getMeUrl);
        }
    }
}
