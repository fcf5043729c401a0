/*
 * Backs the shared settings interface on Android through the application context: preferences in a
 * private store named SleepyBaby, the store page through a market intent, toasts, the ringer mode
 * mapped to small ints and the active network's state.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net;
using Android.Widget;
using SleepyBaby.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SleepyBaby.Droid.Services.SettingService))]
namespace SleepyBaby.Droid.Services
{
    public class SettingService : ISetting
    {
        /// <summary>
        /// Looked up on each use; Android hands back the same preferences object for a name, so
        /// reads see earlier commits.
        /// </summary>
        ISharedPreferences Preferences => Application.Context.GetSharedPreferences("SleepyBaby", FileCreationMode.Private);

        public string GetPackageName()
        {
            return Application.Context.PackageName;
        }

        public void RateApp(string packageName)
        {
            var intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName));
            // NewTask is needed because the activity is started from the application context, not
            // from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }

        public void DisplayToast(string message)
        {
            Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
        }

        public ICollection<string> GetSetting(string key)
        {
            return Preferences.GetStringSet(key, null);
        }

        public void SaveSetting(string key, ICollection<string> values)
        {
            // Commit writes before returning, unlike Apply.
            Preferences.Edit().PutStringSet(key, values).Commit();
        }

        /// <summary>
        /// 0 rings, 1 is silent, 2 vibrates, as AppSettings.SetRingMode reads them.
        /// </summary>
        public int GetRingMode()
        {
            // Normal and any other mode fall to the default 0.
            switch (((AudioManager)Application.Context.GetSystemService(Context.AudioService)).RingerMode)
            {
                case RingerMode.Silent:
                    return 1;
                case RingerMode.Vibrate:
                    return 2;
                default:
                    return 0;
            }
        }

        public bool CheckInternet()
        {
            var manager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            // No active network gives null, which counts as offline.
            return manager.ActiveNetworkInfo != null && manager.ActiveNetworkInfo.IsConnected;
        }
    }
}
