/*
 * Hosts the Xamarin.Forms app as the Android launcher activity. OnCreate sets the tab and toolbar
 * layouts, registers itself with the current-activity plugin, initializes mobile ads, Forms and
 * Lottie, keeps the screen on, then loads App. A static intent, if set, lets OnDestroy stop that
 * background service, and GetServiceRunning checks whether a service type is currently running.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System.Collections.Generic;
using Xamarin.Forms;
using Android.Views;
using System;
using Android.Support.V4.Content;

namespace SleepyBaby.Droid
{
    /// <summary>
    /// Handling orientation and screen-size changes here means rotation does not recreate the
    /// activity, so OnCreate is not rerun on rotate.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/SleepyIcon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static Android.Content.Intent SleepyBackgroundServiceIntent;

        protected override void OnCreate(Bundle bundle)
        {
            // These layout ids must be assigned before base.OnCreate so the AppCompat base uses
            // them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;
            Android.Gms.Ads.MobileAds.Initialize(ApplicationContext, Application.PackageName);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            // The screen stays on while this window is shown.
            Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            Lottie.Forms.Droid.AnimationViewRenderer.Init();
            LoadApplication(new App());
        }

        protected override void OnDestroy()
        {
            try
            {
                base.OnDestroy();
                if (SleepyBackgroundServiceIntent != null)
                {
                    // The field is cleared after stopping, so a later OnDestroy does not stop the
                    // service again; any exception during teardown is ignored.
                    Android.App.Application.Context.StopService(SleepyBackgroundServiceIntent);
                    SleepyBackgroundServiceIntent = null;
                }
            }
            catch (Exception)
            { }
        }

        public static bool GetServiceRunning(System.Type ClassTypeof)
        {
            // Passing int.MaxValue asks for every running service, and the result is false when
            // none match.
            ActivityManager manager = (ActivityManager)Android.App.Application.Context.GetSystemService(Service.ActivityService);
            foreach (ActivityManager.RunningServiceInfo service in manager.GetRunningServices(int.MaxValue))
            {
                // A match needs the service's short class name to equal the type's ToString text
                // exactly.
                if (service.Service.ShortClassName == ClassTypeof.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
