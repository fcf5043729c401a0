/*
 * XAML markup extension that turns a resource key, given as the element content or Text, into a
 * localized string. On Android and iOS each new instance first applies
 * AppVariables.SelectedCulture through SetLanguage, or en-US when that is empty. ProvideValue then
 * reads the key from the resource named by AppVariables.TranslateResource.
 */
namespace SleepyBaby.Localization
{
    using Resx;
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using Utils;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        private readonly CultureInfo ci;

        public string Text { get; set; }

        public TranslateExtension()
        {
            // Other platforms keep whatever culture is already in effect.
            if (Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "iOS")
            {
                if (string.IsNullOrEmpty(AppVariables.SelectedCulture))
                    SetLanguage("en-US");
                else
                    SetLanguage(AppVariables.SelectedCulture);
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no Text set, the bound property gets an empty string.
            if (Text == null)
                return "";

            ResourceManager resmgr = new ResourceManager(AppVariables.TranslateResource, typeof(TranslateExtension).GetTypeInfo().Assembly);

            return resmgr.GetString(Text, ci);
        }

        public void SetLanguage(string culture)
        {
            CultureInfo ci = new CultureInfo(culture);
            AppResources.Culture = ci; // set the RESX for resource localization
            DependencyService.Get<ILocalize>().SetLocale(ci); // set the Thread for locale-aware methods
        }
    }
}
