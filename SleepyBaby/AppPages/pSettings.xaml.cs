/*
 * Settings page that fills a language picker from the app's language table once, then applies the
 * saved or newly picked language. On first appearance it loads the stored language asynchronously,
 * selects it and saves it as the preference. Picking another language stops music, rebinds page
 * data and replaces the application's main page with a new tabbed menu. Toggling play mode stops
 * music.
 */
using SleepyBaby.Localization;
using SleepyBaby.Utils;
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SleepyBaby.AppPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pSettings : ContentPage
    {
        public pSettings()
        {
            InitializeComponent();
        }

        #region Events ..

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsEnabled = true;
            SetText();
            SetDefaults();
        }

        private async void SetDefaults()
        {
            // Items survive later appearances, so the picker is filled and the handler attached
            // only the first time; returning here keeps the handler from being subscribed twice.
            if (pcLanguage.Items.Count > 0)
                return;

            #region ComboBox..

            pcLanguage.Items.Clear();
            foreach (var language in AppSettings.AppLanguages.Keys)
                pcLanguage.Items.Add(AppSettings.AppLanguages[language]);

            string selectedLanguage = await SleepyBaby.Utils.AsyncLoading.GetLanguageAsync(this);
            if (!string.IsNullOrEmpty(selectedLanguage))
            {
                pcLanguage.SelectedIndex = pcLanguage.Items.IndexOf(selectedLanguage);
                // Subscribing after setting SelectedIndex means the initial selection does not
                // trigger PageRefresh; only user changes do.
                pcLanguage.SelectedIndexChanged += pcLanguage_SelectedIndexChanged;
                AppSettings.SetPreferedLanguage(pcLanguage.Items[pcLanguage.SelectedIndex]);
                var translate = new TranslateExtension();
            }
            #endregion

            CheckAppSettings();            
        }

        private void SetText()
        {
        }

        private async void CheckAppSettings()
        {
        }
        #endregion

        #region Others ..
        private async void pcLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items hold the table's values in key order, so the selected index maps back to that
            // display text.
            AppSettings.SetPreferedLanguage(pcLanguage.Items[pcLanguage.SelectedIndex]);
            await PageRefresh();
        }

        #region Page Values, Buttons ..
  
        private  void ckPlayMode_Changed(object sender, ToggledEventArgs e)
        {
            MediaSettings.StopMusic();
        }

        private async void ckOnlineMode_Changed(object sender, ToggledEventArgs e)
        {
        }
        private async Task PageRefresh()
        {
            // Music is stopped before the data binding is awaited.
            MediaSettings.StopMusic();
            await AsyncLoading.BindDataAsync(this);
            // Setting MainPage swaps the whole root page, discarding this page instance.
            Application.Current.MainPage = new pTabbedMenu();
        }

        #endregion
        private  void ckTheme_Changed(object sender, ToggledEventArgs e)
        {
        }
        private void btnRate_Clicked(object sender, EventArgs e)
        {
        }
        private void btnPurchase_Clicked(object sender, EventArgs e)
        {
        }
        private void SetThemeIcons()
        {
        }
        private void SetThemeColors()
        {
        }
        #endregion
    }
}
