namespace SleepyBaby.Services
{
    /// <summary>
    /// The player. SendAudioCommand takes the SoundStatus as an int and routes it to the
    /// background sound service.
    /// </summary>
    public interface IAudio
    {
        bool PlayMp3File(string fileKey, string fileUri);
        bool PauseMp3File();
        bool StopMp3File();
        bool SendAudioCommand(int command, string fileKey, string fileName, string fileUri);
        int GetCurrentPosition();
    }
}
