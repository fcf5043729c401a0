// Stand-in for the Android API that the app's Android head calls: activities, services, intents,
// the running-services list and the application context. It runs on the stand-in phone
// (stubs/Device), which boots it with its data folder and the app's build output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public string Label { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : ContextWrapper
    {
        internal static readonly Dictionary<Type, Service> RunningServices = new Dictionary<Type, Service>();
        internal static string DataDir, AppDir, Package;

        public static Context Context { get; } = new Application();

        /// <summary>
        /// Called by the phone before the launch: where the app's data lives and where its
        /// package (manifest and assets) was installed.
        /// </summary>
        public static void Boot(string dataDir, string appDir)
        {
            DataDir = dataDir;
            AppDir = appDir;
            Directory.CreateDirectory(dataDir);
            Package = XDocument.Load(Path.Combine(appDir, "Properties", "AndroidManifest.xml")).Root.Attribute("package").Value;
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }
    }

    public class Activity : ContextWrapper
    {
        public Window Window { get; } = new Window();
        public Application Application => (Application)Android.App.Application.Context;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// What Android does when it creates and destroys the activity.
        /// </summary>
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformDestroy() => OnDestroy();
    }

    public enum StartCommandResult { NotSticky = 2, Sticky = 1 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract class Service : ContextWrapper
    {
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);

        /// <summary>
        /// Unlike Android, where stopSelf asks the system to stop the service and OnDestroy follows
        /// later on the main thread, this stub calls OnDestroy at once, and does nothing for a
        /// service it has not started.
        /// </summary>
        public void StopSelf()
        {
            if (Application.RunningServices.Remove(GetType()))
                OnDestroy();
        }
    }

    public class ActivityManager
    {
        public IList<RunningServiceInfo> GetRunningServices(int maxNum)
        {
            var list = new List<RunningServiceInfo>();
            foreach (var type in Application.RunningServices.Keys)
            {
                if (list.Count < maxNum)
                    list.Add(new RunningServiceInfo { Service = new ComponentName(Application.Package, type.FullName) });
            }
            return list;
        }

        public class RunningServiceInfo
        {
            public ComponentName Service { get; set; }
        }
    }
}

namespace Android.Content
{
    using Android.App;

    public enum FileCreationMode { Private = 0 }

    public class ComponentName
    {
        public ComponentName(string package, string className)
        {
            PackageName = package;
            ClassName = className;
        }

        public string PackageName { get; }
        public string ClassName { get; }
        public string ShortClassName => ClassName.StartsWith(PackageName + ".") ? ClassName.Substring(PackageName.Length) : ClassName;
    }

    public abstract class Context
    {
        public const string ActivityService = "activity";
        public const string AudioService = "audio";
        public const string ConnectivityService = "connectivity";

        public string PackageName => Application.Package;
        public Context ApplicationContext => Application.Context;
        public Res.AssetManager Assets { get; } = new Res.AssetManager();

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService: return new ActivityManager();
                case AudioService: return Media.AudioManager.Instance;
                case ConnectivityService: return new Net.ConnectivityManager();
                default: return null;
            }
        }

        /// <summary>
        /// The mode is ignored and the file is JSON in the phone's data folder; Android keeps
        /// shared preferences as XML files.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(Path.Combine(Application.DataDir, "shared_prefs", name + ".json"));
        }

        /// <summary>
        /// Launches nothing: the stub only prints the action and data, where Android would start a
        /// matching activity and throw if none exists.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Application.Print($"intent: {intent.Action} {intent.Data}");
        }

        /// <summary>
        /// Creates the service if it is not running, then hands it the intent on the main
        /// thread, as Android does.
        /// </summary>
        public ComponentName StartService(Intent intent)
        {
            Looper.MainLooper.Post(() =>
            {
                if (!Application.RunningServices.TryGetValue(intent.Component, out var service))
                {
                    service = (Service)Activator.CreateInstance(intent.Component);
                    Application.RunningServices[intent.Component] = service;
                    service.OnCreate();
                }
                // Flags are always 0 and the start id always 1 here, where Android gives each
                // start of a running service a new, increasing id.
                service.OnStartCommand(intent, 0, 1);
            });
            return new ComponentName(PackageName, intent.Component.FullName);
        }

        public bool StopService(Intent intent)
        {
            if (!Application.RunningServices.TryGetValue(intent.Component, out var service))
                return false;
            service.StopSelf();
            return true;
        }
    }

    public class ContextWrapper : Context
    {
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; }
        public Net.Uri Data { get; }
        public Type Component { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.OS
{
    public class Bundle { }

    public interface IBinder { }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        /// <summary>
        /// Points into the phone's data folder rather than the device's shared external storage
        /// that Android returns.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(App.Application.DataDir, "storage", type));
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = path; }
        public string AbsolutePath { get; }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80 }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Flags = (Flags & ~mask) | (flags & mask);
            App.Application.Print($"window: {Flags}");
        }
    }
}

namespace Android.Runtime
{
    /// <summary>
    /// Marks a member for the linker to keep; nothing to do on the stand-in.
    /// </summary>
    public sealed class PreserveAttribute : Attribute { }
}

namespace Android.Support.V4.Content
{
    /// <summary>
    /// An empty class here; the support library's ContextCompat has static helpers such as
    /// CheckSelfPermission.
    /// </summary>
    public class ContextCompat { }
}
