/*
 * Lets shared code drive a camera view through events. TakePhoto, StartPreview and StopPreview
 * raise request events for whatever handles them, and that handler reports back through
 * SetPhotoResult or Cancel, which raise OnPhotoResult with a success or failure result.
 */
using System;
using Xamarin.Forms;

namespace DorviNor
{
	public class PhotoResultEventArgs : EventArgs {
		/// <summary>
		/// Failure result: Image stays null and Width and Height stay 0.
		/// </summary>
		public PhotoResultEventArgs(){
			Success = false;
		}
		public PhotoResultEventArgs(byte[] image, int width, int height){
			Success = true;
			Image = image;

			Width = width;
			Height = height;
		}

		public byte[] Image { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public bool Success { get; private set;}
	}

	public class GarveVelCameraView : View
	{
		public delegate void PhotoResultEventHandler(PhotoResultEventArgs result);
		public event PhotoResultEventHandler OnPhotoResult;
		public event EventHandler TakePhotoEventHandler;

		public event EventHandler PreviewStartRequested;
		public event EventHandler PreviewStopRequested;

		public GarveVelCameraView ()
		{
		}

		public void TakePhoto(){
			if (TakePhotoEventHandler != null)
				TakePhotoEventHandler (this, new EventArgs ());
		}

		public void StartPreview()
		{
			PreviewStartRequested?.Invoke (this, EventArgs.Empty);
		}

		public void StopPreview()
		{
			PreviewStopRequested?.Invoke (this, EventArgs.Empty);
		}

		/// <summary>
		/// Width and height default to -1 when the caller does not pass them; Success is true even
		/// if image is null.
		/// </summary>
		public void SetPhotoResult(byte[] image, int width = -1, int height = -1)
		{
			OnPhotoResult?.Invoke(new PhotoResultEventArgs(image, width, height));
		} 

		public void Cancel()
		{
			OnPhotoResult?.Invoke(new PhotoResultEventArgs());
		}
	}
}
