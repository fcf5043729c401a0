/*
 * Starts a download without waiting; its outcome arrives later through OnFileDownloaded.
 */
using System;

namespace SleepyBaby.Services
{
    public interface IDownloader
    {
        event EventHandler<DownloadEventArgs> OnFileDownloaded;
        void DownloadFile(string url, string folder);
    }
}
