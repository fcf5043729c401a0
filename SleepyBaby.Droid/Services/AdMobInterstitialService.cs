using Android.App;
using Android.Gms.Ads;
using SleepyBaby.CustomControls;

[assembly: Xamarin.Forms.Dependency(typeof(SleepyBaby.Droid.Services.AdMobInterstitialService))]
namespace SleepyBaby.Droid.Services
{
    public class AdMobInterstitialService : IAdMobInterstitial
    {
        /// <summary>
        /// result is 1 when the ad was shown, 0 when it had not loaded.
        /// </summary>
        public void Show(string adUnit, out int result)
        {
            var ad = new InterstitialAd(Application.Context) { AdUnitId = adUnit };
            ad.LoadAd(new AdRequest.Builder().Build());
            result = 0;
            if (ad.IsLoaded)
            {
                ad.Show();
                result = 1;
            }
        }
    }
}
