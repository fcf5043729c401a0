/*
 * Routes play, pause and stop requests to the platform IAudio service. When BackgroundMode is
 * false, SetPlay calls the matching IAudio method; when it is true, SetPlay sends one command with
 * the status code and a resolved file name. RunTask and GetCurrentPosition wrap their calls in the
 * same page.IsBusy guard as AsyncLoading, skipping the work and returning false or 0 when the page
 * is busy.
 */
namespace SleepyBaby.Utils
{
    using static SleepyBaby.Data.SoundFile;
    using Services;
    using System.Linq;
    using Xamarin.Forms;

    using System.Threading.Tasks;

    public static class MediaSettings
    {
        public static async Task<bool> RunTask(ContentPage page, AppVariables.SoundStatus status, string soundFile = "", string fileUri = "")
        {
            bool task = false;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    task = await SetPlay(status, soundFile, fileUri);
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return task;
        }

        public static async Task<int> GetCurrentPosition(ContentPage page)
        {
            int task = 0;
            if (!page.IsBusy)
            {
                try
                {
                    page.IsBusy = true;
                    task = await Task.Run(() => DependencyService.Get<IAudio>().GetCurrentPosition());
                }
                finally
                {
                    page.IsBusy = false;
                }
            }
            return task;
        }

        public static async Task<bool> SetPlay(AppVariables.SoundStatus status, string soundFile = "", string fileUri = "")
        {
            bool mediaTask = false;
            if (!AppVariables.BackgroundMode)
            {
                switch (status)
                {
                    case AppVariables.SoundStatus.Playing:
                        mediaTask = await Task.Run(() => DependencyService.Get<IAudio>().PlayMp3File(soundFile, fileUri));
                        break;

                    case AppVariables.SoundStatus.Paused:
                        mediaTask = await Task.Run(() => DependencyService.Get<IAudio>().PauseMp3File());
                        break;

                    case AppVariables.SoundStatus.Stopped:
                        mediaTask = await Task.Run(() => DependencyService.Get<IAudio>().StopMp3File());
                        break;
                }
            }
            else
            {
                // Resolves a FileKey to its file name, and an unknown key is passed through as the
                // name itself.
                var slpSound = SoundData.Where(x => x.FileKey == soundFile).FirstOrDefault();
                var soundFileName = slpSound != null ? slpSound.FileName : soundFile;
                // The status goes as its enum number, so Stopped sends 2.
                mediaTask = await Task.Run(() => DependencyService.Get<IAudio>().SendAudioCommand((int)status, soundFile, soundFileName, fileUri));
            }
            return mediaTask;
        }

        public static async void StopMusic()
        {
            // Exceptions are swallowed because async void gives callers nothing to await.
            try
            {
                // Acts only when BackgroundMode is false and only when something is playing or
                // paused; background playback is not touched here.
                if ((AppVariables.LastSoundStatus == AppVariables.SoundStatus.Paused ||
                    AppVariables.LastSoundStatus == AppVariables.SoundStatus.Playing) && !AppVariables.BackgroundMode)
                {
                    // Marks the status as stopped before awaiting, so a repeated call made during
                    // the stop does nothing.
                    AppVariables.LastSoundStatus = AppVariables.SoundStatus.Stopped;
                    await SetPlay(AppVariables.SoundStatus.Stopped);
                }
            }
            catch (System.Exception) { }
        }
    }
}
