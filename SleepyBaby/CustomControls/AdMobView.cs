/*
 * Declares a view with no content of its own that carries one bindable string, the ad unit id,
 * starting as an empty string.
 */
using Xamarin.Forms;

namespace SleepyBaby.CustomControls
{
    public class AdMobView : View
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(propertyName: "AdUnitId",
           returnType: typeof(string),
           declaringType: typeof(AdMobView),
           defaultValue: string.Empty);

        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }
    }
}
