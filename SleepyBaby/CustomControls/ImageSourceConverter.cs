/*
 * Turns a bound value into an image source for bindings: values starting with "http" pass through
 * unchanged, and any other value becomes an embedded resource.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using SleepyBaby.Utils;

namespace SleepyBaby.CustomControls
{
    public class ImageSourceConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The resource name is the configured prefix, a dot and the value, e.g. Fan.png
            // becomes prefix.Fan.png.
            string imageResource = string.Format("{0}.{1}", AppVariables.ImageResource, value);

            if (value.ToString().StartsWith("http"))
            {
                return value;
            }

            return ImageSource.FromResource(imageResource ?? "");
        }

        /// <summary>
        /// Works one way only; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
