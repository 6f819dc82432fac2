/*
 * Plays a bundled asset by creating a new MediaPlayer per call. The player is fed the asset's
 * descriptor range and prepared synchronously, then started from the Prepared handler.
 */
using Mvvm;

using Xamarin.Forms;

using Android;
using Android.Content;
using Android.Content.Res;

using Android.Media;
using Android.App;

[assembly: Dependency(typeof(dependencyServices.DroidFormsAudioService))]

namespace dependencyServices
{
    public class DroidFormsAudioService : IAudioService
    {
        public DroidFormsAudioService()
        {
        }

        public void PlayAudioFile(string fileName)
        {
			MediaPlayer player = new MediaPlayer();

			AssetFileDescriptor afd = Android.App.Application.Context.Assets.OpenFd(fileName);
			player.Prepared += (s, e) =>
			{
				player.Start();
			};
			// The player is released once the file has played.
			player.Completion += (s, e) => player.Release();
			player.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
			// SetDataSource has already taken the descriptor range, so the asset descriptor can be
			// closed before Prepare.
			afd.Close();
			player.Prepare();
        }
    }
}
