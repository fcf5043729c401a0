/*
 * Switches the current thread's formatting culture and resource-lookup culture together to the
 * given one; other threads keep theirs.
 */
using System.Globalization;
using System.Threading;
using SleepyBaby.Localization;

[assembly: Xamarin.Forms.Dependency(typeof(SleepyBaby.Droid.Services.LocalizeService))]
namespace SleepyBaby.Droid.Services
{
    public class LocalizeService : ILocalize
    {
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
    }
}
