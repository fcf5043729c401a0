/*
 * Splash page that, once shown, awaits a language lookup, binds page data only when a language
 * comes back, then replaces the app's main page with the tabbed menu. Its rate button passes the
 * platform package name to the platform rating service.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SleepyBaby.Utils;
using SleepyBaby.Services;

namespace SleepyBaby.AppPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pSplash : ContentPage
    {
        public pSplash()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            //async localization and bind data.
            if (!string.IsNullOrEmpty(await AsyncLoading.GetLanguageAsync(this)))
            {
                // Skipped when the lookup returns null or empty, but the navigation below still
                // runs.
                await AsyncLoading.BindDataAsync(this);
            }


            //Go to Main Menu
            Application.Current.MainPage = new pTabbedMenu();
        }

        private void btnRate_Clicked(object sender, EventArgs e)
        {
            string PackageName = DependencyService.Get<ISetting>().GetPackageName();
            DependencyService.Get<ISetting>().RateApp(PackageName);
        }
    }
}
