using System.Collections.Generic;

namespace SleepyBaby.Services
{
    /// <summary>
    /// Platform settings: the package, the store page, toasts, stored string collections such
    /// as "favourites", the ring mode and the connection.
    /// </summary>
    public interface ISetting
    {
        string GetPackageName();
        void RateApp(string packageName);
        void DisplayToast(string message);
        /// <summary>
        /// Null when nothing is stored under the key yet.
        /// </summary>
        ICollection<string> GetSetting(string key);
        void SaveSetting(string key, ICollection<string> values);
        int GetRingMode();
        bool CheckInternet();
    }
}
