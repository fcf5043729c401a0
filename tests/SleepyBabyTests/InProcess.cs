/*
 * Sets up one app shared by every test in the process. The static constructor runs once, on first
 * use. It sends HttpClient through the local web API replacement, starts Xamarin.Forms and
 * registers a recording fake for each platform service. Start only empties Calls, but calling it
 * also triggers that constructor. So tests call it first and begin with an empty log. Each fake
 * adds one short line to Calls per call, which tests compare against.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using SleepyBaby.CustomControls;
using SleepyBaby.Localization;
using SleepyBaby.Services;
using Xamarin.Forms;

namespace SleepyBabyTests
{
    /// <summary>
    /// The shared app in this process: the platform of the stand-in, the web API replacement
    /// through the proxy, and recording doubles for the platform services.
    /// </summary>
    static class InProcess
    {
        /// <summary>
        /// Kept public so a test that swaps ISetting can register this instance again afterwards.
        /// </summary>
        public static readonly FakeSetting Setting = new FakeSetting();
        public static readonly FakeAudio Audio = new FakeAudio();
        public static readonly List<string> Calls = new List<string>();

        static InProcess()
        {
            // This is set before Forms starts. HttpClients that use the default proxy then go
            // through Phone.Api.
            HttpClient.DefaultProxy = new WebProxy(Phone.Api);
            Forms.Init(null, null);
            DependencyService.RegisterSingleton<ISetting>(Setting);
            DependencyService.RegisterSingleton<IAudio>(Audio);
            DependencyService.RegisterSingleton<ILocalize>(new FakeLocalize());
            DependencyService.RegisterSingleton<IDownloader>(new FakeDownloader());
            DependencyService.RegisterSingleton<IAdMobInterstitial>(new FakeInterstitial());
        }

        public static void Start()
        {
            Calls.Clear();
        }

        public class FakeSetting : ISetting
        {
            /// <summary>
            /// SaveSetting stores the caller's own collection, but GetSetting hands back a copy. A
            /// caller that changes its collection after saving therefore changes the stored value
            /// too.
            /// </summary>
            public readonly Dictionary<string, ICollection<string>> Values = new Dictionary<string, ICollection<string>>();
            public int RingMode;

            public string GetPackageName() => "test.package";
            public void RateApp(string packageName) => Calls.Add($"rate {packageName}");
            public void DisplayToast(string message) => Calls.Add($"toast {message}");
            /// <summary>
            /// A key that was never saved gives null, not an empty list.
            /// </summary>
            public ICollection<string> GetSetting(string key) => Values.TryGetValue(key, out var v) ? new List<string>(v) : null;
            public void SaveSetting(string key, ICollection<string> values) => Values[key] = values;
            public int GetRingMode() => RingMode;
            public bool CheckInternet() { Calls.Add("check internet"); return true; }
        }

        public class FakeAudio : IAudio
        {
            public bool PlayMp3File(string fileKey, string fileUri) { Calls.Add($"play {fileKey} {fileUri}"); return true; }
            public bool PauseMp3File() { Calls.Add("pause"); return true; }
            public bool StopMp3File() { Calls.Add("stop"); return true; }
            public bool SendAudioCommand(int command, string fileKey, string fileName, string fileUri) { Calls.Add($"command {command} {fileKey} {fileName} {fileUri}"); return true; }
            /// <summary>
            /// Always 42, whatever has been played.
            /// </summary>
            public int GetCurrentPosition() => 42;
        }

        class FakeLocalize : ILocalize
        {
            public void SetLocale(CultureInfo ci) => Calls.Add($"locale {ci.Name}");
        }

        class FakeDownloader : IDownloader
        {
            public event System.EventHandler<DownloadEventArgs> OnFileDownloaded;
            public void DownloadFile(string url, string folder) => Calls.Add($"download {url} {folder}");
        }

        class FakeInterstitial : IAdMobInterstitial
        {
            /// <summary>
            /// Each Show is logged and reports 1 as its result.
            /// </summary>
            public void Show(string adUnit, out int result) { Calls.Add("interstitial"); result = 1; }
        }
    }
}
