// Stand-in for the Android host (plain): the back camera and the texture view its preview is shown in. The camera sees
// the picture in the file that the setting ANDROID_CAMERA_IMAGE names, as the sensor gives it (before the display's
// rotation); with no picture set the device has no camera (Open gives null, as Android does). One camera can be open at
// a time (Open fails until it is released). The preview draws the picture at the preview size, turned for the display,
// on its surface, which must not be released; a texture view shows its surface stretched to the view, makes the surface
// once it has a size on the screen, and destroys it when the view leaves its parent.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using SkiaSharp;

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        static Camera open;
        readonly Bitmap picture;
        Parameters parameters;
        SurfaceTexture texture;
        int orientation;

        Camera(Bitmap picture)
        {
            this.picture = picture;
            parameters = new Parameters(new[] { new Size(picture.Width, picture.Height) });
        }

        public static Camera Open()
        {
            string path = Environment.GetEnvironmentVariable("ANDROID_CAMERA_IMAGE");
            var picture = string.IsNullOrEmpty(path) ? null : BitmapFactory.DecodeFile(path, null);
            if (picture != null && open != null)
                throw new Java.Lang.RuntimeException("Fail to connect to camera service");
            return picture == null ? null : open = new Camera(picture);
        }

        public Parameters GetParameters() { return parameters; }
        public void SetParameters(Parameters parameters) { this.parameters = parameters; }
        public void SetPreviewTexture(SurfaceTexture surfaceTexture)
        {
            if (surfaceTexture != null && surfaceTexture.Released)
                throw new Java.Lang.RuntimeException("SurfaceTexture already released in setPreviewTexture");
            texture = surfaceTexture;
        }
        public void SetDisplayOrientation(int degrees) { orientation = degrees; }

        public void StartPreview()
        {
            if (texture == null)
                return;
            var size = parameters.PreviewSize;
            var rotation = new Matrix();
            rotation.PostRotate(orientation);
            var frame = SurfaceTexture.Scaled(picture, size.Width, size.Height);
            texture.Frame = Bitmap.CreateBitmap(frame, 0, 0, frame.Width, frame.Height, rotation, true);
        }

        // The last frame stays on the surface.
        public void StopPreview() { }

        public void Release()
        {
            texture = null;
            if (open == this)
                open = null;
        }

        public class Parameters : Java.Lang.Object
        {
            internal Parameters(IList<Size> sizes)
            {
                SupportedPreviewSizes = sizes;
                PreviewSize = sizes[0];
            }

            public IList<Size> SupportedPreviewSizes { get; }
            public Size PreviewSize { get; private set; }

            public void SetPreviewSize(int width, int height) { PreviewSize = new Size(width, height); }
        }

        public class Size : Java.Lang.Object
        {
            public Size(int width, int height) { Width = width; Height = height; }

            public int Width { get; }
            public int Height { get; }
        }
    }
}

namespace Android.Graphics
{
    public class SurfaceTexture : Java.Lang.Object
    {
        // What was last drawn on the surface.
        internal Bitmap Frame { get; set; }
        internal bool Released { get; private set; }

        public void Release() { Released = true; }

        internal static Bitmap Scaled(Bitmap bitmap, int width, int height)
        {
            var config = Bitmap.Config.Argb8888;
            return new Bitmap(bitmap.Native.Resize(new SKImageInfo(width, height, config.ColorType, config.AlphaType), new SKSamplingOptions(SKFilterMode.Linear)), config);
        }
    }
}

namespace Android.Views
{
    public class TextureView : View
    {
        SurfaceTexture surface;

        public TextureView(Context context) : base(context) { }

        public ISurfaceTextureListener SurfaceTextureListener { get; set; }

        // The surface's content at the view's size; null until the surface is made.
        public Bitmap Bitmap
        {
            get
            {
                if (surface == null)
                    return null;
                return surface.Frame == null ? Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888) : SurfaceTexture.Scaled(surface.Frame, Width, Height);
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            if (surface == null && Width > 0 && Height > 0)
            {
                surface = new SurfaceTexture();
                SurfaceTextureListener?.OnSurfaceTextureAvailable(surface, Width, Height);
            }
            else if (changed && surface != null)
                SurfaceTextureListener?.OnSurfaceTextureSizeChanged(surface, Width, Height);
        }

        // The listener is told; unless it keeps the surface, the view releases it.
        internal override void OnDetachedFromWindow()
        {
            if (surface != null && (SurfaceTextureListener == null || SurfaceTextureListener.OnSurfaceTextureDestroyed(surface)))
                surface.Release();
            surface = null;
        }

        public interface ISurfaceTextureListener
        {
            void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height);
            bool OnSurfaceTextureDestroyed(SurfaceTexture surface);
            void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height);
            void OnSurfaceTextureUpdated(SurfaceTexture surface);
        }
    }
}
