/*
 * Supplies the Android side of the StepperColorEffect under the SleepyBaby.CustomControls group.
 * When attached to a Stepper whose native control is a LinearLayout, it tints the backgrounds of
 * the first two children with the color from the shared
 * CustomControls.StepperColorEffect.GetColor. On detach it tints those two children gray.
 */
using Android.Widget;
using SleepyBaby.CustomControls;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("SleepyBaby.CustomControls")]
[assembly: Xamarin.Forms.ExportEffect(typeof(SleepyBaby.Droid.StepperColorEffect), "StepperColorEffect")]

namespace SleepyBaby.Droid
{
    public class StepperColorEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Element is Xamarin.Forms.Stepper stepperElement
                && Control is LinearLayout mainLayout)
            {
                // Multiply mode multiplies each background pixel by the color, so a white
                // background shows the exact color and darker areas stay darker.
                mainLayout.GetChildAt(0).Background.SetColorFilter(SleepyBaby.CustomControls.StepperColorEffect.GetColor(stepperElement).ToAndroid(), Android.Graphics.PorterDuff.Mode.Multiply);
                mainLayout.GetChildAt(1).Background.SetColorFilter(SleepyBaby.CustomControls.StepperColorEffect.GetColor(stepperElement).ToAndroid(), Android.Graphics.PorterDuff.Mode.Multiply);
            }
        }

        protected override void OnDetached()
        {
            if (Element is Xamarin.Forms.Stepper stepperElement
                && Control is LinearLayout mainLayout)
            {
                try
                {
                    // Children 0 and 1 are set to gray rather than having their filter cleared,
                    // and any exception here is ignored.
                    mainLayout.GetChildAt(0).Background.SetColorFilter(Xamarin.Forms.Color.Gray.ToAndroid(), Android.Graphics.PorterDuff.Mode.Multiply);
                    mainLayout.GetChildAt(1).Background.SetColorFilter(Xamarin.Forms.Color.Gray.ToAndroid(), Android.Graphics.PorterDuff.Mode.Multiply);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
