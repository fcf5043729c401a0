// Stand-in for the Android widgets, graphics, media, network and preference classes that the
// app's Android head calls. What the phone does outside the screen is printed as a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;
using Android.Content;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        bool Commit();
    }

    /// <summary>
    /// Preferences kept as JSON in the phone's data folder.
    /// </summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly Dictionary<string, List<string>> values;

        public SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, List<string>>>(File.ReadAllText(path)) : new Dictionary<string, List<string>>();
        }

        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => values.TryGetValue(key, out var v) ? new List<string>(v) : defValues;
        /// <summary>
        /// Edit returns the preferences themselves, so PutStringSet is visible to GetStringSet
        /// before Commit. Android applies an editor's changes only on commit or apply.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> set)
        {
            values[key] = new List<string>(new HashSet<string>(set));
            return this;
        }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
            return true;
        }
    }
}

namespace Android.Content.Res
{
    public class AssetFileDescriptor
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Reads the Assets folder of the app's build output, as Android reads the package's.
    /// </summary>
    public class AssetManager
    {
        public AssetFileDescriptor OpenFd(string fileName)
        {
            var path = Path.Combine(Android.App.Application.AppDir, "Assets", fileName);
            if (!File.Exists(path))
                throw new FileNotFoundException(fileName);
            return new AssetFileDescriptor { Path = fileName };
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        string text;

        /// <summary>
        /// The context and duration are ignored. Show prints the text instead of drawing a toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Android.App.Application.Print($"toast: {text}");
    }

    public class LinearLayout : Views.ViewGroup
    {
    }
}

namespace Android.Views
{
    public class View
    {
        public Graphics.Drawables.Drawable Background { get; set; } = new Graphics.Drawables.Drawable();
    }

    public class ViewGroup : View
    {
        public List<View> Children { get; } = new List<View>();
        public View GetChildAt(int index) => index < Children.Count ? Children[index] : null;
        public void AddView(View child) => Children.Add(child);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public byte R, G, B, A;
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class PorterDuff
    {
        public enum Mode { Multiply = 13 }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public Color? ColorFilter { get; private set; }
        /// <summary>
        /// The mode is ignored and the color only recorded. Android blends the color into the
        /// drawing by the Porter-Duff mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
    }
}

namespace Android.Media
{
    public enum RingerMode { Silent = 0, Vibrate = 1, Normal = 2 }

    public class AudioManager
    {
        internal static readonly AudioManager Instance = new AudioManager();
        public RingerMode RingerMode { get; set; } = RingerMode.Normal;
    }

    /// <summary>
    /// Prints what it plays instead of sounding.
    /// </summary>
    public class MediaPlayer
    {
        string source;

        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }

        public void SetDataSource(string path) => source = path;
        public void SetDataSource(Content.Res.AssetFileDescriptor afd) => source = afd.Path;

        public void Prepare()
        {
            if (source == null)
                throw new InvalidOperationException("no data source");
        }

        public void Start() { IsPlaying = true; Android.App.Application.Print($"sound: playing {source}"); }
        public void Pause() { IsPlaying = false; Android.App.Application.Print($"sound: paused {source}"); }
        public void Stop() { IsPlaying = false; Android.App.Application.Print($"sound: stopped {source}"); }
        public void Release() => source = null;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }

    public class NetworkInfo
    {
        /// <summary>
        /// Always connected, whereas Android reports the network's real state.
        /// </summary>
        public bool IsConnected => true;
    }

    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }
}
