// The stand-in phone: it installs the app from its build output, launches the activity marked
// MainLauncher on one main looper, shows each screen as text and takes typed touches from
// standard input (see the README for the commands). Preferences and downloads live in the data
// folder given by --data.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.OS;
using Xamarin.Forms;

namespace SleepyBaby.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int at = Array.IndexOf(args, "--data");
            string dataDir = at >= 0 && at + 1 < args.Length ? args[at + 1] : Path.Combine(Path.GetTempPath(), "SleepyBabyPhone");
            string appDir = AppContext.BaseDirectory;
            Android.App.Application.Boot(dataDir, appDir);

            var activityType = Assembly.Load("SleepyBabyDroid").GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var label = activityType.GetCustomAttribute<ActivityAttribute>().Label;
            var strings = Path.Combine(appDir, "Resources", "values", "strings.xml");
            if (label.StartsWith("@string/") && File.Exists(strings))
                label = XDocument.Load(strings).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == label.Substring(8))?.Value ?? label;

            var looper = Looper.MainLooper;
            looper.Prepare();
            var activity = (Activity)Activator.CreateInstance(activityType);
            var screen = new Screen(label);
            looper.Post(() =>
            {
                activity.PerformCreate(null);
                screen.Attach(Xamarin.Forms.Application.Current);
                // The first screen, drawn once the start has run up to its first wait.
                looper.Post(() => Console.Write(screen.Render()));
            });
            looper.RunUntilIdle();
            Console.Write(screen.Render());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                Console.WriteLine($"> {line}");
                try
                {
                    screen.Run(line);
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
                {
                    Console.WriteLine($"phone: {e.Message}");
                }
                looper.RunUntilIdle();
                Console.Write(screen.Render());
            }

            looper.Post(activity.PerformDestroy);
            looper.RunUntilIdle();
            return 0;
        }
    }
}
