/*
 * Runs sound commands sent by intent apart from the activity: each start reads the command extra
 * as a SoundStatus and passes it to the service's own AudioService. Any other command, or a
 * missing one, stops the service, and OnDestroy then releases the player.
 */
using Android.App;
using Android.Content;
using Android.OS;
using SleepyBaby.Utils;

namespace SleepyBaby.Droid.Services
{
    /// <summary>
    /// Plays, pauses and stops the sound that SendAudioCommand names, apart from the activity.
    /// </summary>
    [Service(Label = "SleepyBackgroundService")]
    public class SleepyBackgroundService : Service
    {
        readonly AudioService audio = new AudioService();

        public override IBinder OnBind(Intent intent)
        {
            // Null means the service can only be started, not bound.
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            switch ((AppVariables.SoundStatus)intent.GetIntExtra("command", (int)AppVariables.SoundStatus.Stopped))
            {
                case AppVariables.SoundStatus.Playing:
                    audio.PlayMp3File(intent.GetStringExtra("key"), intent.GetStringExtra("uri"));
                    break;

                case AppVariables.SoundStatus.Paused:
                    audio.PauseMp3File();
                    break;

                default:
                    StopSelf();
                    break;
            }
            // Sticky asks Android to restart the service after its process is killed.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            audio.StopMp3File();
            base.OnDestroy();
        }
    }
}
