/*
 * Event data that carries whether a downloaded file was saved.
 */
using System;

namespace SleepyBaby.Services
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved;

        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }
    }
}
