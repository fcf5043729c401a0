/*
 * Fetches the URL with a new HttpClient, writes the bytes to a file in a Downloads subfolder, then
 * reports the outcome through OnFileDownloaded. DownloadFile is async void, so callers get control
 * back at the first await and learn the result only from the event.
 */
using System;
using System.IO;
using System.Net.Http;
using SleepyBaby.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SleepyBaby.Droid.Services.DownloaderService))]
namespace SleepyBaby.Droid.Services
{
    public class DownloaderService : IDownloader
    {
        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        /// <summary>
        /// Saves the file under Downloads/folder and reports whether it was saved; a missing or
        /// unreachable URI reports false.
        /// </summary>
        public async void DownloadFile(string url, string folder)
        {
            bool saved;
            try
            {
                var uri = new Uri(url);
                var directory = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath, folder);
                var bytes = await new HttpClient().GetByteArrayAsync(uri);
                // Made only after the bytes arrive, so a failed fetch leaves no new folder.
                Directory.CreateDirectory(directory);
                File.WriteAllBytes(Path.Combine(directory, Path.GetFileName(uri.LocalPath)), bytes);
                saved = true;
            }
            catch (Exception)
            {
                saved = false;
            }
            OnFileDownloaded?.Invoke(this, new DownloadEventArgs(saved));
        }
    }
}
