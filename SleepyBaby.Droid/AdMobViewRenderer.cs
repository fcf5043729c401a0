/*
 * Builds the native banner once, when a Forms AdMobView first gets an element: a smart-size AdView
 * for the element's AdUnitId, loaded with a default ad request.
 */
using Android.Content;
using Android.Gms.Ads;
using SleepyBaby.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AdMobView), typeof(SleepyBaby.Droid.AdMobViewRenderer))]
namespace SleepyBaby.Droid
{
    /// <summary>
    /// Shows a banner AdView for the view's AdUnitId.
    /// </summary>
    public class AdMobViewRenderer : ViewRenderer<AdMobView, AdView>
    {
        public AdMobViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AdMobView> e)
        {
            base.OnElementChanged(e);
            // Control stays set, so later element changes keep the first banner and its first
            // AdUnitId.
            if (e.NewElement != null && Control == null)
            {
                var adView = new AdView(Context) { AdUnitId = Element.AdUnitId, AdSize = AdSize.SmartBanner };
                adView.LoadAd(new AdRequest.Builder().Build());
                SetNativeControl(adView);
            }
        }
    }
}
