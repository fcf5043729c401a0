using System;
using Android.App;
using Android.Content;
using Android.Media;
using SleepyBaby.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SleepyBaby.Droid.Services.AudioService))]
namespace SleepyBaby.Droid.Services
{
    /// <summary>
    /// Plays one sound at a time: an offline key from Assets, an online sound from its URI.
    /// </summary>
    public class AudioService : IAudio
    {
        MediaPlayer player;
        string playerKey;

        public bool PlayMp3File(string fileKey, string fileUri)
        {
            try
            {
                // A paused sound resumes where it was.
                if (player != null && playerKey == fileKey)
                {
                    player.Start();
                    return true;
                }
                StopMp3File();
                player = new MediaPlayer { Looping = true };
                if (string.IsNullOrEmpty(fileUri))
                    player.SetDataSource(Application.Context.Assets.OpenFd(fileKey + ".mp3"));
                else
                    player.SetDataSource(fileUri);
                player.Prepare();
                player.Start();
                playerKey = fileKey;
                return true;
            }
            catch (Exception)
            {
                player = null;
                return false;
            }
        }

        public bool PauseMp3File()
        {
            if (player == null)
                return false;
            player.Pause();
            return true;
        }

        public bool StopMp3File()
        {
            if (player == null)
                return false;
            player.Stop();
            player.Release();
            player = null;
            playerKey = null;
            return true;
        }

        /// <summary>
        /// Hands the command to the background sound service, which plays on while the app is in
        /// the background; MainActivity keeps the intent so that OnDestroy stops the service.
        /// </summary>
        public bool SendAudioCommand(int command, string fileKey, string fileName, string fileUri)
        {
            var intent = new Intent(Application.Context, typeof(SleepyBackgroundService));
            intent.PutExtra("command", command);
            intent.PutExtra("key", fileKey);
            intent.PutExtra("name", fileName);
            intent.PutExtra("uri", fileUri);
            Application.Context.StartService(intent);
            MainActivity.SleepyBackgroundServiceIntent = intent;
            return true;
        }

        public int GetCurrentPosition()
        {
            return player == null ? 0 : player.CurrentPosition;
        }
    }
}
