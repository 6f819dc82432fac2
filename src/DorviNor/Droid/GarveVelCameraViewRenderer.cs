/*
 * Shows a live camera preview with a capture button on Android and hands each photo back to the
 * shared camera view. The renderer builds a relative layout holding a full-size texture view and a
 * 120-pixel button, and registers itself as the texture's listener. It opens the camera when the
 * surface texture becomes available, and the element's start and stop requests open or release the
 * camera too. A capture, from the button or the element's event, pauses the preview and crops the
 * texture's current bitmap to the view's shape. It then encodes the crop as JPEG at quality 95,
 * resumes the preview and passes the bytes and size to the element.
 */
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Views;
using Android.Widget;
using Java.Util;
using DorviNor.Droid;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(DorviNor.GarveVelCameraView), typeof(DorviNor.Droid.GarveVelCameraViewRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelCameraViewRenderer:ViewRenderer, TextureView.ISurfaceTextureListener
	{
		private RelativeLayout mainLayout;
		private TextureView liveView;
		private PaintCodeButton capturePhotoButton;
		private Android.Hardware.Camera camera;
		/// <summary>
		/// Set when the texture view reports its surface and cleared when that surface is
		/// destroyed. StartCamera begins a preview only while it is set.
		/// </summary>
		private SurfaceTexture Surface;
		/// <summary>
		/// Surface height over width. AcquireCamera compares it with each preview size's width over
		/// height, because the preview is rotated by 90 degrees.
		/// </summary>
		private decimal SurfaceAspect;

		public GarveVelCameraViewRenderer()
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View> e)
		{
			base.OnElementChanged(e);

			// Moving the handlers from the old element to the new one stops a reused renderer from
			// starting or stopping the camera for a view it no longer shows.
			if(e.OldElement != null) {
				((GarveVelCameraView)e.OldElement).PreviewStartRequested -= Handle_PreviewStartRequested;
				((GarveVelCameraView)e.OldElement).PreviewStopRequested -= Handle_PreviewStopRequested;
			}

			if (e.NewElement != null) {
				((GarveVelCameraView)e.NewElement).PreviewStartRequested += Handle_PreviewStartRequested;
				((GarveVelCameraView)e.NewElement).PreviewStopRequested += Handle_PreviewStopRequested;
			}

			SetupUserInterface();
			SetupEventHandlers();
		}

		void SetupUserInterface() {
			mainLayout = new RelativeLayout(Context);
			liveView  = new TextureView(Context);

			var liveViewParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			liveView.LayoutParameters = liveViewParams;
			mainLayout.AddView(liveView);

			capturePhotoButton = new PaintCodeButton(Context);
			RelativeLayout.LayoutParams capturePhotoButtonParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			capturePhotoButtonParams.Height = 120;
			capturePhotoButtonParams.Width = 120;
			capturePhotoButton.LayoutParameters = capturePhotoButtonParams;
			mainLayout.AddView(capturePhotoButton);

			AddView(mainLayout);
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			base.OnLayout(changed, l, t, r, b);

			if (!changed) return;

			// Measures the layout to exactly the renderer's width and height, then places it at
			// the origin in local coordinates.
			var msw = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
			var msh = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);

			mainLayout.Measure(msw, msh);
			mainLayout.Layout(0, 0, r - l, b - t);

			// Centres the button across the width and puts its top 200 pixels above the bottom.
			// For example, a 1080-pixel-wide layout with a ButtonWidth of 120 puts the left edge
			// at 540 − 60 = 480.
			capturePhotoButton.SetX((float)mainLayout.Width / 2 - (float)(PaintCodeButton.ButtonWidth / 2));
			capturePhotoButton.SetY(mainLayout.Height - 200);
		}

		public void SetupEventHandlers()
		{
			liveView.SurfaceTextureListener = this;

			capturePhotoButton.Click += async(sender, e) => {
				TakePhotoAsync();
			};

			if(Element!=null)
				(Element as GarveVelCameraView).TakePhotoEventHandler += async (sender, e) => {
				TakePhotoAsync();
			};
		}

		protected async void TakePhotoAsync() {
			var data = await TakePhoto();
			// The height of the photo as TakePhoto crops it.
			(Element as GarveVelCameraView).SetPhotoResult(data, liveView.Bitmap.Width, (int)((decimal)liveView.Bitmap.Width * ((decimal)Height / (decimal)Width)));
		}

		public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			if (keyCode == Keycode.Back) {
				(Element as GarveVelCameraView).Cancel();
				return false;
			} else
				return base.OnKeyDown(keyCode, e);
		}

		public async System.Threading.Tasks.Task<byte[]> TakePhoto()
		{
			camera.StopPreview();

			var aspect = (decimal)Height / (decimal)Width;
			// Keeps the bitmap's full width and only the top rows that match the view's
			// height-to-width ratio. For example, a 1080×1920 view and a 720-pixel-wide bitmap
			// give a 720×1280 crop.
			var image = Android.Graphics.Bitmap.CreateBitmap(liveView.Bitmap, 0, 0, liveView.Bitmap.Width, (int)((decimal)liveView.Bitmap.Width * aspect));
			byte[] output = null;

			using (var imageStream = new MemoryStream())
			{
				await image.CompressAsync(Bitmap.CompressFormat.Jpeg, 95, imageStream);

				image.Recycle();

				output = imageStream.ToArray();
			}

			camera.StartPreview();

			return output;
		}

		void StopCamera()
		{
			if (camera != null)
			{
				camera.StopPreview();
				camera.Release();
				camera = null;
			}
		}

		void StartCamera()
		{
			// A camera already open is released first, as another Open fails while it is in use.
			StopCamera();
			AcquireCamera();

			if (camera != null && Surface != null)
			{
				camera.SetPreviewTexture(Surface);
				camera.SetDisplayOrientation(90);
				camera.StartPreview();
			}
		}

		public void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height)
		{
			Surface = surface;
			SurfaceAspect = (decimal)height / (decimal)width;
			StartCamera();
		}

		protected void AcquireCamera()
		{
			camera = Android.Hardware.Camera.Open();
			// A phone without a back camera gets none, and no preview is started.
			if (camera == null)
			{
				return;
			}
			var cp = camera.GetParameters();

			// Picks the preview size whose width over height is closest to SurfaceAspect. For a
			// 1080×1920 surface (1.78), 1920×1080 (1.78) wins over 640×480 (1.33).
			var sz = cp.SupportedPreviewSizes.OrderBy(s => Math.Abs((decimal)s.Width / (decimal)s.Height - SurfaceAspect)).First();
			cp.SetPreviewSize(sz.Width, sz.Height);

			camera.SetParameters(cp);
		}

		public bool OnSurfaceTextureDestroyed(SurfaceTexture surface)
		{
			StopCamera();
			// Returning true lets the TextureView release the surface texture itself, so it is
			// not used again.
			Surface = null;
			return true;
		}

		public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height)
		{
		}

		public void OnSurfaceTextureUpdated(SurfaceTexture surface)
		{
		}

		void Handle_PreviewStartRequested(object sender, EventArgs e)
		{
			StartCamera();
		}

		void Handle_PreviewStopRequested(object sender, EventArgs e)
		{
			StopCamera();
		}
	}
}
