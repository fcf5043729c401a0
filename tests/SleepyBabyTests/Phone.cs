/*
 * Launches the device program as a child process, writes the commands to its input one per line,
 * and returns everything it prints. The web API replacement starts lazily, the first time an
 * online run asks for its address, and is killed when the test process exits. Screen then cuts one
 * drawn screen out of a transcript. The assembly attribute runs tests one at a time, so the static
 * app state that RuleTests changes and the single API process are never used by two tests at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SleepyBabyTests
{
    /// <summary>
    /// Runs the stand-in phone with typed commands, offline (the proxy points at a closed port)
    /// or online through the web API replacement, which is started once on its own port.
    /// </summary>
    static class Phone
    {
        static readonly string Output = AppContext.BaseDirectory;
        /// <summary>
        /// Five levels up from the build output
        /// (tests/SleepyBabyTests/bin/&lt;config&gt;/&lt;framework&gt;) is the repository root.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(Output, "..", "..", "..", "..", ".."));
        /// <summary>
        /// The test project's own relative build folder, reused so that the stubs are loaded from
        /// the same configuration and framework folder.
        /// </summary>
        static readonly string Build = Path.GetRelativePath(Path.Combine(Root, "tests", "SleepyBabyTests"), Output);
        /// <summary>
        /// Lazy, so the API process starts once, and only if some online run needs it.
        /// </summary>
        static readonly Lazy<string> api = new Lazy<string>(StartApi);

        public static string Api => api.Value;

        static string StartApi()
        {
            const string url = "http://127.0.0.1:5081";
            var process = Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(Root, "stubs", "SleepyBabyApi", Build, "SleepyBabyApi.dll")} --urls {url}") { RedirectStandardOutput = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => process.Kill();
            using var client = new HttpClient();
            // Polls up to 100 times, 200 ms apart (about 20 s), until a settings request succeeds;
            // Wait wraps a refused connection or failed status in AggregateException.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    client.GetStringAsync(url + "/api/GetSleepySoundSetting?MyKey=AppAdsCounter").Wait();
                    return url;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new TimeoutException("the web API replacement did not start");
        }

        /// <summary>
        /// Each call makes a fresh, empty temporary folder, so a run without shared data starts
        /// clean.
        /// </summary>
        public static string NewData() => Directory.CreateTempSubdirectory("phone").FullName;

        public static string Run(string commands, bool online = false, string data = null)
        {
            var start = new ProcessStartInfo("dotnet", $"{Path.Combine(Root, "stubs", "Device", Build, "Device.dll")} --data {data ?? NewData()}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Online, every request goes through the API replacement as proxy; offline, the proxy
            // is a closed local port, so every request fails.
            start.Environment["http_proxy"] = online ? Api : "http://127.0.0.1:9";
            using var process = Process.Start(start);
            // Only "; " separates commands. Closing the input afterwards tells the device there
            // are no more commands.
            process.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
            process.StandardInput.Close();
            // Output is read asynchronously before waiting for exit, so a full output pipe cannot
            // stall the child; the wait gives up after 2 minutes.
            var output = process.StandardOutput.ReadToEndAsync();
            Assert.True(process.WaitForExit(120000), "the phone hangs");
            return output.Result;
        }

        /// <summary>
        /// The last screen drawn, or the one after the given command.
        /// </summary>
        public static string Screen(string output, string after = null)
        {
            // A screen starts with "==== " and ends before "\n====\n". With a command, the search
            // starts at its first "> " echo; if that command never appears, IndexOf returns -1 and
            // the next search throws.
            int from = after == null ? output.LastIndexOf("==== ") : output.IndexOf("==== ", output.IndexOf("> " + after));
            return output.Substring(from, output.IndexOf("\n====\n", from) - from);
        }
    }
}
