/*
 * Keeps a colour on any view as an attached bindable property, and on each change makes sure the
 * view carries a StepperColorRoutingEffect; the Android StepperColorEffect reads the colour back
 * through GetColor when it attaches and tints the stepper's minus and plus buttons.
 */
using System.Linq;
using Xamarin.Forms;

namespace SleepyBaby.CustomControls
{
    /// <summary>
    /// Attached colour for a Stepper; setting it adds the StepperColorRoutingEffect that the
    /// platform effect resolves.
    /// </summary>
    public static class StepperColorEffect
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.CreateAttached("Color", typeof(Color), typeof(StepperColorEffect), Color.Default, propertyChanged: OnColorChanged);

        public static Color GetColor(BindableObject view)
        {
            return (Color)view.GetValue(ColorProperty);
        }

        public static void SetColor(BindableObject view, Color value)
        {
            view.SetValue(ColorProperty, value);
        }

        static void OnColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The Any check keeps a single routing effect per view, so setting the colour again
            // adds no second effect.
            if (bindable is View view && !view.Effects.OfType<StepperColorRoutingEffect>().Any())
                view.Effects.Add(new StepperColorRoutingEffect());
        }
    }
}
