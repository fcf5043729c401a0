/*
 * Runs slow checks and loads off the UI thread while marking the given page as busy. Each method
 * does its work only when page.IsBusy is false: it sets the flag, awaits the work on Task.Run and
 * clears the flag in finally, so the flag is reset even if the work throws. A call made while the
 * page is already busy, including during a MediaSettings call on the same page, skips the work and
 * returns a default of false or an empty string.
 */
namespace SleepyBaby.Utils
{
    using static SleepyBaby.Data.SoundFile;
    using Services;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public static class AsyncLoading
    {
        public static async Task<bool> CheckInternetAsync(ContentPage page)
        {
            bool inetConnectTask = false;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    inetConnectTask = await Task.Run(() => DependencyService.Get<ISetting>().CheckInternet());
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return inetConnectTask;
        }

        public static async Task<bool> GetPurchasedAsync(ContentPage page, string productId)
        {
            bool purchaseTask = false;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    // Task.Run unwraps the returned Task<bool>, so this awaits the purchase check
                    // itself.
                    purchaseTask = await Task.Run(() => AppSettings.GetPurchasedStatus(productId));
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return purchaseTask;
        }

        public static async Task<string> GetLanguageAsync(ContentPage page)
        {
            string preferedLanguageTask = "";
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    // Runs on a worker thread, so AppVariables.SelectedCulture is set from there
                    // as a side effect.
                    preferedLanguageTask = await Task.Run(() => AppSettings.GetPreferedLanguage());
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return preferedLanguageTask;
        }

        public static async Task<bool> CheckApi(ContentPage page)
        {
            bool apiConnectionTask = false;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    // True only if that setting parses to a number above 0.
                    apiConnectionTask = await Task.Run(() => ApiSettings.TestApiConnection("GetSleepySoundSetting?MyKey=AppAdsCounter"));
                    // Returning inside try still runs the finally that clears IsBusy.
                    return apiConnectionTask;
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return apiConnectionTask;
        }

        public static async Task<bool> BindDataAsync(ContentPage page)
        {
            bool bindDataTask = false;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    bindDataTask = await Task.Run(() => BindData());
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return bindDataTask;
        }
    }
}
