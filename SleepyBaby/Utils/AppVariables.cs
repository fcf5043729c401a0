/*
 * Global mutable state shared across pages and helpers: API and ad identifiers, the chosen
 * culture, playback status, mode flags and theme colours.
 */
namespace SleepyBaby.Utils
{
    using static SleepyBaby.Data.SoundFile;
    using Xamarin.Forms;

    public static class AppVariables
    {
        public static string MobileWebApiUrl = "http://sleepybaby.example/api/";
        public static string InterstitalAds = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        public static string ImageResource = "SleepyBaby.AppImages";
        public static string TranslateResource = "SleepyBaby.Resx.AppResources";
        public static string SelectedCulture;
        public static string ProductId = "sleepybabypro";
        public static SoundStatus LastSoundStatus = SoundStatus.Stopped;
        public static bool BackgroundMode = true;
        public static bool OnlineMode = true;
        public static int SoundTimer = 0;
        public static short FeedBackCounter = 0;
        public static bool AppPurchased = false;
        public static bool IsDownloading = false;
        public static bool PinkTheme = false;
        public static Color BlueMainColor = Color.SteelBlue;
        public static Color PinkMainColor = Color.HotPink;
        public static SoundItem LastSound;
        public static int AdsCounter = 0;

        /// <summary>
        /// These make network calls during type initialization, on first use of AppVariables, and
        /// must stay below MobileWebApiUrl, which they read while initialization is still underway.
        /// </summary>
        public static int AppAdsCounter = AppSettings.GetAppSettingValue("AppAdsCounter");
        public static int AppVersionNumber = AppSettings.GetAppSettingValue("AppVersionNumber");
        public static string AppAlertMessage = AppSettings.GetAppMessageValue("AppAlertMessage");
        public static string AppAlertTitle = AppSettings.GetAppMessageValue("AppAlertTitle");

        /// <summary>
        /// SetPlay casts these to int for SendAudioCommand, giving Playing 0, Paused 1 and Stopped
        /// 2, so reordering changes what the platform receives.
        /// </summary>
        public enum SoundStatus
        {
            Playing,
            Paused,
            Stopped
        }
    }
}
