/*
 * Calls the app's classes directly in this process. The tests compare InProcess.Calls, a list of
 * strings such as "play Rain uri", "toast …", "locale en-US" and "interstitial", against what the
 * app should ask of the platform. The catalogue is bound offline and OnlineMode is then switched
 * on, so later calls reach the API replacement. AppVariables are static and shared, so tests that
 * change BackgroundMode restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SleepyBaby.AppPages;
using SleepyBaby.CustomControls;
using SleepyBaby.Data;
using SleepyBaby.Localization;
using SleepyBaby.Utils;
using Xamarin.Forms;
using Xunit;
using static SleepyBaby.Utils.AppVariables;

namespace SleepyBabyTests
{
    /// <summary>
    /// The rules that the jobs rest on, in this process against the web API replacement.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The same list as InProcess.Calls, so clearing it here clears the recorded calls.
        /// </summary>
        readonly List<string> calls = InProcess.Calls;

        public RuleTests()
        {
            // xUnit builds a new instance for every test, so this setup runs before each one.
            InProcess.Start();
            OnlineMode = false;
            SoundFile.BindData();
            OnlineMode = true;
        }

        [Fact]
        public void RemoteSettingsAndMessages_AreReadAtStart()
        {
            // These values come from the API replacement's settings.
            Assert.Equal(3, AppAdsCounter);
            Assert.Equal(2, AppVersionNumber);
            Assert.Equal("New sounds every week", AppAlertMessage);
            // A blank message comes back empty, and so does a missing one (null).
            Assert.Equal("", AppAlertTitle);
            Assert.Equal("", AppSettings.GetAppMessageValue("Unknown"));
        }

        [Fact]
        public async Task Api_ErrorPaths()
        {
            // An unknown key gives no list, so the method returns null.
            Assert.Null(ApiSettings.ApiGetMethod<List<SoundFile.SoundItem>>("GetSleepySoundSetting?MyKey=Unknown"));
            // A non-success status reads as 0, not the fallback 5.
            Assert.Equal(0, AppSettings.GetAppSettingValue("Unknown"));
            Assert.False(ApiSettings.TestApiConnection("GetSleepySoundSetting?MyKey=Unknown"));
            Assert.True(ApiSettings.TestApiConnection("GetSleepySoundSetting?MyKey=AppAdsCounter"));
            // Feedback on an unknown sound fails, while feedback on a known one succeeds.
            Assert.False(await AppSettings.UpdateFeedBack(true, "Unknown"));
            Assert.True(await AppSettings.UpdateFeedBack(false, "ZenMusic"));
        }

        [Fact]
        public async Task MediaSettings_RoutesToThePlayerInForeground_AndToTheServiceInBackground()
        {
            try
            {
                // In foreground the player is called directly.
                BackgroundMode = false;
                Assert.True(await MediaSettings.SetPlay(SoundStatus.Playing, "Rain", "uri"));
                await MediaSettings.SetPlay(SoundStatus.Paused);
                await MediaSettings.SetPlay(SoundStatus.Stopped);
                // An undefined status returns false and records nothing, so only three calls
                // remain.
                Assert.False(await MediaSettings.SetPlay((SoundStatus)7));
                Assert.Equal(new[] { "play Rain uri", "pause", "stop" }, calls);

                calls.Clear();
                // In background each status becomes a service command made of the status number
                // (Playing 0, Paused 1), key, title and uri. A key missing from the catalogue uses
                // itself as the title and sends an empty uri.
                BackgroundMode = true;
                await MediaSettings.SetPlay(SoundStatus.Playing, "PureNoise1", "uri");
                await MediaSettings.SetPlay(SoundStatus.Paused, "Unknown");
                Assert.Equal(new[] { "command 0 PureNoise1 Pure Noise 1 uri", "command 1 Unknown Unknown " }, calls);
            }
            finally
            {
                BackgroundMode = true;
            }
        }

        [Fact]
        public void StopMusic_ActsOnlyInForeground_OnAPlayingOrPausedSound()
        {
            try
            {
                // In background StopMusic does nothing; back in foreground, an already stopped
                // sound does nothing too.
                LastSoundStatus = SoundStatus.Playing;
                MediaSettings.StopMusic();
                BackgroundMode = false;
                LastSoundStatus = SoundStatus.Stopped;
                MediaSettings.StopMusic();
                Assert.Empty(calls);

                LastSoundStatus = SoundStatus.Paused;
                MediaSettings.StopMusic();
                Assert.Equal(SoundStatus.Stopped, LastSoundStatus);
                // The stop call is made asynchronously, so the test waits up to 5 s for it.
                Assert.True(SpinWait.SpinUntil(() => calls.Contains("stop"), 5000));
            }
            finally
            {
                BackgroundMode = true;
            }
        }

        [Fact]
        public async Task AsyncLoading_SkipsABusyPage_AndFreesItAfterTheWork()
        {
            // A busy page makes every helper return its default without doing any work or
            // recording a call.
            var page = new ContentPage { IsBusy = true };
            Assert.False(await AsyncLoading.CheckInternetAsync(page));
            Assert.False(await AsyncLoading.CheckApi(page));
            Assert.Equal("", await AsyncLoading.GetLanguageAsync(page));
            Assert.False(await MediaSettings.RunTask(page, SoundStatus.Playing, "Rain"));
            Assert.Equal(0, await MediaSettings.GetCurrentPosition(page));
            Assert.Empty(calls);

            page.IsBusy = false;
            Assert.True(await AsyncLoading.CheckInternetAsync(page));
            Assert.True(await AsyncLoading.CheckApi(page));
            Assert.Equal(42, await MediaSettings.GetCurrentPosition(page));
            Assert.False(await AsyncLoading.GetPurchasedAsync(page, ProductId));
            // Each helper clears IsBusy again once its work is done.
            Assert.False(page.IsBusy);
        }

        [Fact]
        public void SetRingMode_MapsTheModeToItsIcon()
        {
            // Select is lazy: each mode is set and SetRingMode is read while Assert.Equal
            // enumerates, one mode at a time, so each mode is paired with its own icon; the
            // unknown mode 9 falls back to ring_on.png.
            var icons = new[] { 0, 1, 2, 9 }.Select(mode =>
            {
                InProcess.Setting.RingMode = mode;
                return AppSettings.SetRingMode();
            });
            Assert.Equal(new[] { "ring_on.png", "ring_off.png", "ring_vibrate.png", "ring_on.png" }, icons);
        }

        [Fact]
        public void Translate_SetsTheLocale_AndLooksTheKeyUp()
        {
            // A null culture falls back to en-US, and the locale is set as soon as a
            // TranslateExtension is created; an extension with no Text gives "".
            SelectedCulture = null;
            var translate = new TranslateExtension { Text = "_labelSearch" };
            Assert.Equal("locale en-US", calls.Last());
            Assert.Equal("Search", translate.ProvideValue(null));
            Assert.Equal("", new TranslateExtension().ProvideValue(null));
            SelectedCulture = "es-ES";
            new TranslateExtension();
            Assert.Equal("locale es-ES", calls.Last());
            SelectedCulture = "en-US";
        }

        [Fact]
        public void SoundPage_ADownloadWaitsForTheRunningOne_AndPurchaseHidesTheBannerAndInterstitial()
        {
            var page = new pSounds("White Noise");
            AdsCounter = 0;
            // With a download running, the button only toasts; the flag is reset at once so other
            // tests do not see it.
            IsDownloading = true;
            page.FindByName<Button>("btnDownload").SendClicked();
            IsDownloading = false;
            Assert.Equal(new[] { "toast Please wait, a download is running" }, calls);

            var banner = page.FindByName<AdMobView>("cntAdview");
            // One below AppAdsCounter, so this appearance reaches the interstitial threshold;
            // being purchased hides the banner and skips the interstitial anyway.
            AdsCounter = AppAdsCounter - 1;
            AppPurchased = true;
            page.SendAppearing();
            AppPurchased = false;
            Assert.False(banner.IsVisible);
            Assert.DoesNotContain("interstitial", calls);

            // With the same counter and no purchase, the next appearance shows the banner and the
            // interstitial.
            AdsCounter = AppAdsCounter - 1;
            page.SendDisappearing();
            page.SendAppearing();
            Assert.True(banner.IsVisible);
            Assert.Contains("interstitial", calls);
        }
    }
}
