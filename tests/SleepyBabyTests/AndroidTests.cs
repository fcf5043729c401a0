using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.Media;
using Android.OS;
using SleepyBaby.AppPages;
using SleepyBaby.Droid;
using SleepyBaby.Droid.Services;
using SleepyBaby.Services;
using SleepyBaby.Utils;
using Xamarin.Forms;
using Xunit;

namespace SleepyBabyTests
{
    /// <summary>
    /// The Android head's own code, in this process on the stand-in Android.
    /// </summary>
    public class AndroidTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test.
        /// InProcess.Start empties the recorded calls, and Boot gives the phone a data folder from
        /// Phone.NewData.
        /// </summary>
        public AndroidTests()
        {
            InProcess.Start();
            Android.App.Application.Boot(Phone.NewData(), AppContext.BaseDirectory);
        }

        [Fact]
        public void GetServiceRunning_FindsTheSoundServiceUntilOnDestroyStopsIt()
        {
            // The thread's SynchronizationContext is kept here and put back in finally, so
            // whatever the looper's Prepare installs does not carry into later tests on this
            // thread.
            var context = SynchronizationContext.Current;
            Looper.MainLooper.Prepare();
            try
            {
                new AudioService().SendAudioCommand(0, "Rain", "Rain", null);
                // RunUntilIdle runs the posted work, so the service has started before
                // GetServiceRunning is asked.
                Looper.MainLooper.RunUntilIdle();
                Assert.True(MainActivity.GetServiceRunning(typeof(SleepyBackgroundService)));
                // A new MainActivity is destroyed. The two asserts after it need the service
                // stopped and the static intent cleared.
                new MainActivity().PerformDestroy();
                Assert.False(MainActivity.GetServiceRunning(typeof(SleepyBackgroundService)));
                Assert.Null(MainActivity.SleepyBackgroundServiceIntent);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        [Fact]
        public void Setting_SplashRatesTheManifestPackage_AndTheRingerModeGivesItsIcon()
        {
            var console = Console.Out;
            var printed = new StringWriter();
            var audio = (AudioManager)Android.App.Application.Context.GetSystemService(Context.AudioService);
            DependencyService.RegisterSingleton<ISetting>(new SettingService());
            try
            {
                Console.SetOut(printed);
                new pSplash().FindByName<Button>("btnRateApp").SendClicked();
                Assert.Equal("intent: android.intent.action.VIEW market://details?id=com.sleepybaby.app", printed.ToString().Trim());

                audio.RingerMode = RingerMode.Silent;
                Assert.Equal("ring_off.png", AppSettings.SetRingMode());
                audio.RingerMode = RingerMode.Vibrate;
                Assert.Equal("ring_vibrate.png", AppSettings.SetRingMode());
                audio.RingerMode = RingerMode.Normal;
                Assert.Equal("ring_on.png", AppSettings.SetRingMode());
            }
            finally
            {
                Console.SetOut(console);
                DependencyService.RegisterSingleton<ISetting>(InProcess.Setting);
            }
        }
    }
}
