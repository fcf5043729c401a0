/*
 * Holds the app's settings logic. Language choice, favourites and ring mode come from the platform
 * ISetting store, interstitial ads depend on purchase status, and values, messages and feedback
 * are fetched from or posted to the web API through ApiSettings. Language is stored by display
 * name and mapped back to a culture code through AppLanguages, which sets
 * AppVariables.SelectedCulture for TranslateExtension.
 */
namespace SleepyBaby.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Services;
    using Xamarin.Forms;

    public static class AppSettings
    {
        /// <summary>
        /// Maps culture codes to display names, and lookups go from name back to code, so a
        /// duplicated name would always map to the first code listed.
        /// </summary>
        internal static Dictionary<string, string> AppLanguages = new Dictionary<string, string>
        {
            {"en-US", "English"},
            {"es-ES", "Español"},
            {"hi-IN", "इंडिया"},
            {"pt-PT", "Português"},
            {"zh-CHS", "中文"},
            {"fr-FR", "Français"},
            {"de-DE", "Deutsche"},
            {"ru-RU", "Pусский"},
            {"id-ID", "Indonesia"},
            {"it-IT", "Italiano"},
            {"tr-TR", "Türkçe"},
            {"pl-PL", "Polskie"},
            {"nl-NL", "Nederlands"},
            {"ja-JP", "जापानी"},
        };

        internal static string GetPreferedLanguage()
        {
            // Kept by SetPreferedLanguage, as favourites are kept.
            string prefLang = DependencyService.Get<ISetting>().GetSetting("language")?.FirstOrDefault() ?? string.Empty;
            if (!string.IsNullOrEmpty(prefLang))
                AppVariables.SelectedCulture = AppLanguages.FirstOrDefault(x => x.Value == prefLang).Key;
            else
                try
                {
                    AppVariables.SelectedCulture = "en-US";
                    prefLang = "English";
                }
                catch (Exception ex)
                {
                    AppVariables.SelectedCulture = "en-US";
                    prefLang = "English";
                }
            return prefLang;
        }

        internal static void SetPreferedLanguage(string Language)
        {
            // Stores the display name, for example Français, which GetPreferedLanguage later maps
            // back to fr-FR.
            DependencyService.Get<ISetting>().SaveSetting("language", new List<string> { Language });
            AppVariables.SelectedCulture = AppLanguages.FirstOrDefault(x => x.Value == Language).Key;
        }

        internal static int SetAdsInterstitialPage()
        {
            // Stays 0 when the app is purchased and no ad is shown; otherwise the platform ad call
            // sets it through the out parameter.
            int result = 0;
            if (!AppVariables.AppPurchased)
            {
                DependencyService.Get<CustomControls.IAdMobInterstitial>().Show(AppVariables.InterstitalAds, out result);
            }
            return result;
        }

        internal static int GetAppSettingValue(string MyKey)
        {
            // Five is returned only when the call throws; a non-success status comes back as 0
            // from ApiGetMethod and converts to 0.
            var result = 5;
            try
            {
                result = Convert.ToInt32(ApiSettings.ApiGetMethod($"GetSleepySoundSetting?MyKey={MyKey}"));
                return result;
            }
            catch (Exception ex)
            {
                return result;
            }
        }

        internal static string GetAppMessageValue(string MyKey)
        {
            var result = "";
            try
            {
                result = ApiSettings.ApiGetMethod($"GetSleepySoundMessage?MyKey={MyKey}").ToString();

                // Strips the quotes of a JSON string, so a quoted Hello becomes Hello.
                result = result.Replace("\"", string.Empty).Trim();
                // Any text containing null, including the JSON literal null, is returned as empty,
                // while a non-success status gives "0", which passes through unchanged.
                if (result.Contains("null") || string.IsNullOrEmpty(result.Trim()))
                    return "";
                else
                    return result;
            }
            catch (Exception ex)
            {
                return result;
            }
        }

        internal static async Task<bool> UpdateFeedBack(bool liked, string fileKey)
        {
            try
            {
                var isSaved = "";
                if (liked)
                    isSaved = await ApiSettings.ApiPostMethod($"UpdateSleepySoundItemLiked?FileKey={fileKey}");
                else
                    isSaved = await ApiSettings.ApiPostMethod($"UpdateSleepySoundItemUnliked?FileKey={fileKey}");

                // Only a body of exactly 1 counts as saved, and HTTP errors thrown by
                // ApiPostMethod are caught as false.
                return isSaved == "1" ? true : false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        internal static async void GetPro()
        {
        }

        internal static async Task<bool> GetPurchasedStatus(string productId)
        {
            return false;
        }

        internal static ICollection<string> GetFavourites()
        {
            return DependencyService.Get<ISetting>().GetSetting("favourites");
        }

        internal static bool IsFavorite(string key)
        {
            bool result = false;
            var favorites = DependencyService.Get<ISetting>().GetSetting("favourites");
            // Having no stored favourites at all counts as not a favourite.
            if (favorites != null && favorites.Contains(key))
                result = true;
            else
                result = false;
            return result;
        }

        internal static string SetRingMode()
        {
            int ringMode = DependencyService.Get<ISetting>().GetRingMode();
            string imgPath = "";
            switch (ringMode)
            {
                case 0:
                    imgPath = "ring_on.png";
                    break;

                case 1:
                    imgPath = "ring_off.png";
                    break;

                case 2:
                    imgPath = "ring_vibrate.png";
                    break;

                // Any ring mode other than 0, 1 or 2 shows the ring-on image.
                default:
                    imgPath = "ring_on.png";
                    break;
            }
            return imgPath;
        }
    }
}
