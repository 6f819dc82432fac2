namespace Mvvm
{
    /// <summary>
    /// Plays a sound of the app; fileName is a path inside the app assets.
    /// </summary>
    public interface IAudioService
    {
        void PlayAudioFile(string fileName);
    }
}
