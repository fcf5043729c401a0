/*
 * Lets shared code set the current thread's culture through a platform implementation.
 */
using System.Globalization;

namespace SleepyBaby.Localization
{
    public interface ILocalize
    {
        void SetLocale(CultureInfo ci);
    }
}
