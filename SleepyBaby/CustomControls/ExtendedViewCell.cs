/*
 * Adds a bindable selected-background colour to a view cell, defaulting to Color.Default; the
 * class itself only stores the value and does nothing else with it.
 */
using Xamarin.Forms;

namespace SleepyBaby.CustomControls
{
    public class ExtendedViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty =
         BindableProperty.Create(propertyName: "SelectedBackgroundColor",
         returnType: typeof(Color),
         declaringType: typeof(ExtendedViewCell),
         defaultValue: Xamarin.Forms.Color.Default);

        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
