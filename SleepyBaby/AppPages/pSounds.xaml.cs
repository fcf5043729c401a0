/*
 * Shows the sounds of one category, or the saved favourites, and plays, pauses and stops the
 * selected one through MediaSettings.RunTask while counting down a chosen number of minutes.
 * Tapping a list item fills the bottom panel and sets SelectedFile, which the play, download,
 * favourite, feedback and read handlers then use. When RunTask reports success, SetPlayStatus
 * updates the buttons, stores AppVariables.LastSoundStatus and, for Playing, starts TimerStart.
 * AppVariables carries state shared with other pages: the last sound and its status, the countdown
 * counter, the download flag and the counters that decide when an interstitial ad is shown.
 */
using SleepyBaby.CustomControls;
using SleepyBaby.Data;
using SleepyBaby.Resx;
using SleepyBaby.Services;
using SleepyBaby.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SleepyBaby.AppPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pSounds : ContentPage
    {
        /// <summary>
        /// Set by the constructor before BindData runs, because BindData returns for "Favorites"
        /// without storing it; search and refresh then test it against "Favorites".
        /// </summary>
        private string Category = "";
        /// <summary>
        /// Null until an item is tapped; every handler that reads its FileKey, FileUri or
        /// descriptions relies on a prior tap.
        /// </summary>
        private SoundFile.SoundItem SelectedFile;
        // Shared by every sound page: only the timer that TimerStart numbered last may count.
        private static int LatestTimer = 0;

        private IDownloader downloader = DependencyService.Get<IDownloader>();

        public pSounds(string categoryName)
        {
            InitializeComponent();

            Category = categoryName;
            BindData(Category, "");

            SetText();
            SetThemeIcons();
        }

        /// <summary>
        /// Appearances, stops and downloads all raise the same AdsCounter, so with AppAdsCounter at
        /// 5 an interstitial comes on the 5th, 10th and later counts from any of them, unless the
        /// app is purchased.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            AppVariables.AdsCounter++;

            // A purchased app hides the ad view and returns before the interstitial check.
            if (AppVariables.AppPurchased)
            {
                cntAdview.IsVisible = false;
                return;
            }
            else
            {
                cntAdview.IsVisible = true;
            }

            if (AppVariables.AdsCounter % AppVariables.AppAdsCounter == 0)
            {
                AppSettings.SetAdsInterstitialPage();
            }
        }

        private void SetText()
        {
            lblDuration.Text = AppResources._labelDuration;
            lblCurrent.Text = "00:00:00";
            txtSearch.Placeholder = AppResources._labelSearch;
        }

        /// <summary>
        /// For "Favorites" the list is filtered by the search box's current text rather than the
        /// searchText argument, and Category and the search box visibility stay unchanged.
        /// </summary>
        private void BindData(string categoryName, string searchText)
        {
            if (categoryName == "Favorites")
            {
                ShowFavourites(txtSearch.Text);
                categoryName = "";
                return;
            }

            Category = categoryName;
            BindingContext = SoundFile.BindingWithGrouping(searchText, categoryName);
            txtSearch.IsVisible = true;
        }

        /// <summary>
        /// While a sound is playing or paused, the tapped item is not selected: SelectedFile is
        /// reset to the last sound and btnPlayPause_Clicked toggles it, playing to paused or paused
        /// to playing, without being awaited.
        /// </summary>
        private void lstSound_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            if (AppVariables.LastSoundStatus == AppVariables.SoundStatus.Paused || AppVariables.LastSoundStatus == AppVariables.SoundStatus.Playing)
            {
                SelectedFile = AppVariables.LastSound;
                btnPlayPause_Clicked(null, null);
                DependencyService.Get<ISetting>().DisplayToast(AppResources._controlIsplaying);
            }
            else
            {
                SelectedFile = e.Item as SoundFile.SoundItem;
                AppVariables.LastSound = SelectedFile;

                (sender as ListView).SelectedItem = null;
            }
            // Both the control panel and the duration stepper are shown, so the stepper can be set
            // before playback starts.
            stackBottom.IsVisible = stackDuration.IsVisible = true;
            lblSoundName.Text = SelectedFile.FileName;

            (sender as ListView).SelectedItem = null;
            // The heart icon mirrors whether the key is in the stored favourites.
            if (AppSettings.IsFavorite(SelectedFile.FileKey))
            {
                btnFavorite.Image = "i_favorite2.png";
            }
            else
            {
                btnFavorite.Image = "i_favorite1.png";
            }

            // The read button appears only for sounds with a description.
            if (String.IsNullOrEmpty(SelectedFile.FileDesc))
                btnRead.IsVisible = false;
            else
                btnRead.IsVisible = true;

            btnDownload.IsVisible = AppVariables.OnlineMode;
        }

        /// <summary>
        /// Keeps the current search text; for Favorites, BindData hands over to ShowFavourites.
        /// </summary>
        void OnRefreshing(object sender, EventArgs e)
        {
            var listView = (ListView)sender;
            BindData(Category, txtSearch.Text);
            listView.IsRefreshing = false;
        }

        private void OnSearching(object sender, TextChangedEventArgs e)
        {
            // Filtering starts at three characters: "rai" filters, while "ra", empty or null text
            // shows the whole list again.
            if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length > 2)
            {
                if (Category == "Favorites")
                    ShowFavourites(e.NewTextValue);
                else
                    BindData(Category, e.NewTextValue);
                return;
            }

            if (Category == "Favorites")
                ShowFavourites();
            else
                BindData(Category, "");
        }

        /// <summary>
        /// A short scale pulse for feedback; the sender must be a Button or the cast throws.
        /// </summary>
        async void OnPlayPressed(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            await btn.ScaleTo(1.3, 10);
            await btn.ScaleTo(1, 10);
        }

        /// <summary>
        /// Also called by the countdown with null arguments when the time runs out.
        /// </summary>
        private async void btnStop_Clicked(object sender, EventArgs e)
        {
            AppVariables.AdsCounter++;
            var isDone = await MediaSettings.RunTask(this, AppVariables.SoundStatus.Stopped, "", "");
            if (isDone)
            {
                SetPlayStatus(AppVariables.SoundStatus.Stopped);
            }
            if (AppVariables.AdsCounter % AppVariables.AppAdsCounter == 0)
            {
                AppSettings.SetAdsInterstitialPage();
            }
        }

        /// <summary>
        /// Paused or Stopped means the next press plays, passing the sound's key and URI; any other
        /// status asks RunTask to pause. The UI changes only when RunTask reports success.
        /// </summary>
        private async void btnPlayPause_Clicked(object sender, EventArgs e)
        {
            bool isDone = false;
            bool canPlay = AppVariables.LastSoundStatus == AppVariables.SoundStatus.Paused ||
                            AppVariables.LastSoundStatus == AppVariables.SoundStatus.Stopped;

            if (canPlay)
            {
                isDone = await MediaSettings.RunTask(this, AppVariables.SoundStatus.Playing, SelectedFile.FileKey, SelectedFile.FileUri);
            }
            else
            {
                isDone = await MediaSettings.RunTask(this, AppVariables.SoundStatus.Paused, "", "");
            }

            if (isDone)
            {
                if (canPlay)
                {
                    SetPlayStatus(AppVariables.SoundStatus.Playing);
                }
                else
                {
                    SetPlayStatus(AppVariables.SoundStatus.Paused);
                }
            }
        }

        /// <summary>
        /// When the duration stepper reads 0, the method returns at once. The Minimum in
        /// StepperStyle keeps it from reading 0, as the buttons, the countdown and
        /// LastSoundStatus would otherwise stay as they were after RunTask has played the sound.
        /// </summary>
        private void SetPlayStatus(AppVariables.SoundStatus status)
        {
            if (stpDuration.Value == 0)
                return;

            switch (status)
            {
                case AppVariables.SoundStatus.Playing:
                    btnStop.IsVisible = true;
                    btnPlay.Image = "i_pause.png";
                    stackDuration.IsVisible = false;
                    TimerStart();
                    break;

                case AppVariables.SoundStatus.Paused:
                    btnStop.IsVisible = true;
                    btnPlay.Image = "i_play.png";
                    stackDuration.IsVisible = false;
                    break;

                // Stopped hides the whole bottom panel, so a new tap is needed before playing
                // again.
                case AppVariables.SoundStatus.Stopped:
                    btnStop.IsVisible = false;
                    stackBottom.IsVisible = false;
                    btnPlay.Image = "i_play.png";
                    stackDuration.IsVisible = true;
                    break;
            }
            // The status is stored only after the UI has been updated. TimerStart reads the
            // previous LastSoundStatus at once, and again on its first tick one second later, when
            // it already holds Playing.
            AppVariables.LastSoundStatus = status;
        }

        /// <summary>
        /// Counts down from stpDuration.Value minutes using the shared AppVariables.SoundTimer, so
        /// a resumed sound keeps the seconds already spent, while a sound started after a stop
        /// counts from zero. With the stepper at 2, TotalSecond is 120 and the label reads
        /// 00:01:59 after the first tick.
        /// </summary>
        private void TimerStart()
        {

            double TotalSecond = stpDuration.Value * 60;
            // The number is taken before the callback exists, so a timer started by another page
            // also ends this one at its next tick.
            int timerNumber = ++LatestTimer;
            if (AppVariables.LastSoundStatus == AppVariables.SoundStatus.Stopped)
                AppVariables.SoundTimer = 0;

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // A newer timer has taken over, so this one ends without counting.
                if (timerNumber != LatestTimer)
                    return false;

                // The timer ends itself once the time has run out or the status is Stopped. It
                // then stops playback through btnStop_Clicked and resets the shared counter to
                // zero.
                if ((TotalSecond - AppVariables.SoundTimer <= 0) ||
                   AppVariables.LastSoundStatus == AppVariables.SoundStatus.Stopped) //Time is finish exit
                {
                    // btnStop_Clicked is not awaited, so the label and counter reset without
                    // waiting for RunTask to finish.
                    btnStop_Clicked(null, null);
                    lblCurrent.Text = "00:00:00";
                    AppVariables.SoundTimer = 0;
                    return false;
                }

                if (AppVariables.LastSoundStatus == AppVariables.SoundStatus.Playing)
                {
                    AppVariables.SoundTimer = AppVariables.SoundTimer + 1;
                    double current = TotalSecond - (AppVariables.SoundTimer);
                    // With the stepper at 90, TotalSecond is 5400 and the first tick shows
                    // 01:29:59.
                    lblCurrent.Text = TimeSpan.FromSeconds(current).ToString(@"hh\:mm\:ss");
                    return true;
                }
                // When paused, the timer returns false and the callback is not called again.
                // Resuming from Paused goes back through SetPlayStatus(Playing), which starts a
                // new timer that carries on from the stored SoundTimer, even when this one has
                // not ticked yet.
                return false;
            });
        }

        private void btnDownload_Clicked(object sender, EventArgs e)
        {
            AppVariables.AdsCounter++;
            // On the click that shows the interstitial, the download is not started and the user
            // has to tap again.
            if (AppVariables.AdsCounter % AppVariables.AppAdsCounter == 0)
            {
                AppSettings.SetAdsInterstitialPage();
                return;
            }

            // IsDownloading is shared across the app and allows only one download at a time.
            // OnFileDownloaded clears it again whether or not the file was saved. Only the page
            // that starts the download hears the shared downloader, and only until it ends.
            if (AppVariables.IsDownloading)
            {
                DependencyService.Get<ISetting>().DisplayToast(AppResources._alertDownloadWait);
                return;
            }
            DependencyService.Get<ISetting>().DisplayToast(AppResources._alertDownloadStart);

            IsBusy = AppVariables.IsDownloading = true;
            // Subscribing before DownloadFile means a result raised during the call still reaches
            // this page.
            downloader.OnFileDownloaded += OnFileDownloaded;
            downloader.DownloadFile(SelectedFile.FileUri, AppVariables.ProductId);
        }

        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            // Unsubscribing first ties each subscription to exactly one result, so a later
            // download started by another page is not reported here.
            downloader.OnFileDownloaded -= OnFileDownloaded;
            IsBusy = AppVariables.IsDownloading = false;
            if (e.FileSaved)
            {
                DependencyService.Get<ISetting>().DisplayToast(AppResources._alertDownloadComplete);
            }
            else
            {
                // A failed save shows a fixed English hint about app permissions instead of a
                // resource string.
                DependencyService.Get<ISetting>().DisplayToast("Please Check Settings > Apps > Permissions");
            }
        }

        /// <summary>
        /// The "favourites" setting is a list of file keys that is read, changed and saved back in
        /// full. Removal expects the list to exist because IsFavorite found the key, while adding
        /// creates the list when the setting is null.
        /// </summary>
        private void btnFavorite_Clicked(object sender, EventArgs e)
        {
            if (AppSettings.IsFavorite(SelectedFile.FileKey))
            {
                var myFavourite = DependencyService.Get<ISetting>().GetSetting("favourites");
                if (myFavourite.Contains(SelectedFile.FileKey))
                {
                    myFavourite.Remove(SelectedFile.FileKey);
                }
                DependencyService.Get<ISetting>().SaveSetting("favourites", myFavourite);

                btnFavorite.Image = "i_favorite1.png";
                DependencyService.Get<ISetting>().DisplayToast(AppResources._alertFavoriteRemove);
                return;
            }

            var myNewFavorite = DependencyService.Get<ISetting>().GetSetting("favourites");
            if (myNewFavorite == null)
                myNewFavorite = new List<string>();
            myNewFavorite.Add(SelectedFile.FileKey);
            DependencyService.Get<ISetting>().SaveSetting("favourites", myNewFavorite);

            btnFavorite.Image = "i_favorite2.png";
            DependencyService.Get<ISetting>().DisplayToast(AppResources._alertFavoriteAdd);
        }

        private async void btnLike_Clicked(object sender, EventArgs e)
        {
            // Like and unlike share one counter that is checked before it is raised, so starting
            // from 0 eleven votes pass per session: at 10 the check passes and the counter becomes
            // 11, which blocks the next one.
            if (AppVariables.FeedBackCounter > 10) //limit feedback per session
            {
                return;
            }
            AppVariables.FeedBackCounter++;

            // UpdateFeedBack runs on a worker thread; the counter has already been raised, so
            // failed sends count toward the limit too.
            var isDone = await Task.Run<bool>(() =>
            {
                return AppSettings.UpdateFeedBack(true, SelectedFile.FileKey);
            });
            if (isDone)
            {
                DependencyService.Get<ISetting>().DisplayToast(AppResources._alertFeedback);
            }
        }

        /// <summary>
        /// Same as btnLike_Clicked, sending false for the selected sound and sharing its limit.
        /// </summary>
        private async void btnUnlike_Clicked(object sender, EventArgs e)
        {
            if (AppVariables.FeedBackCounter > 10) //limit feedback per session
            {
                return;
            }
            AppVariables.FeedBackCounter++;

            var isDone = await Task.Run<bool>(() =>
            {
                return AppSettings.UpdateFeedBack(false, SelectedFile.FileKey);
            });
            if (isDone)
            {
                DependencyService.Get<ISetting>().DisplayToast(AppResources._alertFeedback);
            }
        }

        private async void btnRead_Clicked(object sender, EventArgs e)
        {
            // Opens the reader modally with the short and the full description of the selected
            // sound.
            await this.Navigation.PushModalAsync(new pRead(SelectedFile.FileDescShort, SelectedFile.FileDesc));
        }

        private async void btnXuzzle_Clicked(object sender, EventArgs e)
        {
            // Opens the puzzle page modally over the sound list.
            await this.Navigation.PushModalAsync(new AppPages.Xuzzle.XuzzlePage());
        }

        private void ShowFavourites(string searchText = "")
        {
            // With no saved list the method returns and the current BindingContext stays as it
            // was, so the favourites page keeps showing its previous list.
            var myNewFavorite = DependencyService.Get<ISetting>().GetSetting("favourites");
            if (myNewFavorite == null)
                return;

            // A null or empty search reaches BindingWithGroupingFav as "", the unfiltered
            // favourites.
            if (String.IsNullOrEmpty(searchText))
            {
                BindingContext = SoundFile.BindingWithGroupingFav(myNewFavorite, true, "");
                return;
            }
            BindingContext = SoundFile.BindingWithGroupingFav(myNewFavorite, true, searchText);
        }

        private void SetThemeIcons()
        {
            // PinkTheme picks the p_ icon set; otherwise the i_ set is used for the same five
            // controls.
            if (!AppVariables.PinkTheme)
            {
                imgTimer.Source = "i_timer.png";
                btnDownload.Image = "i_download.png";
                btnLike.Image = "i_like.png";
                btnUnlike.Image = "i_unlike.png";
                btnRead.Image = "i_read.png";
            }
            else
            {
                imgTimer.Source = "p_timer.png";
                btnDownload.Image = "p_download.png";
                btnLike.Image = "p_like.png";
                btnUnlike.Image = "p_unlike.png";
                btnRead.Image = "p_read.png";
            }
        }
    }
}
