/*
 * Static Android helpers grouped in one class: they parse and invert colours, decode bitmaps from
 * streams, files or a temporary cache copy, convert between dip and pixels, measure the screen,
 * look up resource ids by file name and report exceptions in a dialog. The stream and path
 * decoders share one pattern. Each decodes with a sample size, and when auto-reduction is on and
 * no bitmap came back, it calls itself again with the size doubled. Decode failures are logged and
 * turn into a null bitmap, and an out-of-memory error also forces a garbage collection before
 * returning.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Java.IO;

using Android.Media;
using Android.Content;
using Android.App;

using System.Xml.Serialization;
using TaltaDex;
using TaltaDex.Helpers;

using Orientation = Android.Media.Orientation;

namespace SymeNia
{
    public class SKAndroidHelper
    {
        public SKAndroidHelper()
        {
        }

        /// <summary>
        /// Hex to color.
        /// </summary>
        /// <returns>The color.</returns>
        /// <param name="hexColor">Hex color.</param>
        public static Color HexToColor(string hexColor)
        {
            // Any failure, including a null input (TrimStart throws) or a string Android cannot
            // read as a colour, is logged and falls through to black.
            try
            {
                string digits = hexColor.TrimStart('#');
                // A three-character value is repeated whole, so "abc" or "#abc" becomes "abcabc";
                // the '#' is dropped at this point, so the else branch below adds it back.
                if (digits.Length == 3)
                {
                    hexColor = digits + digits;
                }
                // Input that kept its leading '#' is parsed as given; anything else gets one
                // prefixed, so "ff0000" and "#ff0000" give the same colour.
                if (hexColor.StartsWith("#"))
                {
                    return Color.ParseColor(hexColor);
                }
                else
                {
                    return Color.ParseColor("#" + hexColor);
                }
            }
            catch (Exception e)
            {
                SKLog.log(e);
            }
            return Color.Black;
        }

        public static Color InvertedColor(Color color)
        {
            long intColor = color.ToArgb();
            // Subtracts the red, green and blue bytes from 16777215 (0xFFFFFF) and keeps only the
            // alpha byte from the source, e.g. opaque red 0xFFFF0000 gives 0x00FFFF for the colour
            // part and 0xFF00FFFF overall, opaque cyan.
            return new Color((int)((16777215 - (intColor & 0xFFFFFF)) | (intColor & 0xFF000000)));
        }

        /// <summary>
        /// Bitmaps from stream inside cache folder during image decode, 
        /// then remove the temp file
        /// </summary>
        /// <returns>The from stream temp.</returns>
        /// <param name="stream">Stream.</param>
        public static Bitmap bitmapFromStreamTemp(Stream stream, int reduceRatio = 2, bool autoReduceRatio = false)
        {
            if (stream != null)
            {
                try
                {
                    // Write tmp image file to cache path
                    string tmpFile = SKFSUtils.AppendPathComponent(SKCostants.CachePath, "tmpImage.tmp");
                    // FileMode.Create truncates any earlier tmpImage.tmp, so each call overwrites
                    // the same cache file; decoding then goes through bitmapFromPath, which also
                    // applies EXIF rotation and the auto-reduce retries.
                    using (var fileStream = new FileStream(tmpFile, FileMode.Create, FileAccess.Write))
                    {
                        stream.CopyTo(fileStream);
                    }
                    // Get image from path
                    return bitmapFromPath(tmpFile, reduceRatio, autoReduceRatio);
                }
                catch (Exception ex)
                {
                    // This catch covers creating the file and copying the stream; bitmapFromPath
                    // handles and logs its own decode failures and simply returns null.
                    SKLog.log(ex);
                    if (ex is OutOfMemoryException)
                    {
                        GC.Collect();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Bitmap from stream.
        /// </summary>
        /// <returns>The from stream.</returns>
        /// <param name="stream">Stream.</param>
        public static Bitmap bitmapFromStream(Stream stream, int reduceRatio = 2, bool autoReduceRatio = false)
        {
            Bitmap bmp = null;
			if (stream != null)
			{
                try
				{
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InPurgeable = true;
                    options.InInputShareable = true;
					// InSampleSize n makes the decoder keep one pixel in n along each axis, so the
					// default 2 yields a quarter of the pixels; a ratio of zero or less leaves the
					// option unset and the image is decoded at full size.
					if (reduceRatio > 0)
					{
						options.InSampleSize = reduceRatio;
					}
                    bmp = BitmapFactory.DecodeStream(stream, null, options);
				}
				catch (Exception ex)
				{
                    SKLog.log(ex);
                    if (ex is OutOfMemoryException)
                    {
                        GC.Collect();
                    }
				}
			}
            // A retry needs a seekable stream. With the default 2 the ratio goes 4, 8, and on up
            // to 512, and the attempt at 512 is the last because the check then fails. Passing
            // true keeps the doubling going through each recursive call.
            if (autoReduceRatio && bmp == null && stream != null && stream.CanSeek && reduceRatio < 512)
            {
                // The failed decode has consumed the stream, so it is rewound to the start before
                // the next attempt.
                stream.Seek(0, SeekOrigin.Begin);
                return bitmapFromStream(stream, reduceRatio * 2, true);
            }
            return bmp;
        }

        /// <summary>
        /// Bitmap from path.
        /// </summary>
        /// <returns>The from path.</returns>
        /// <param name="path">Path.</param>
        public static Bitmap bitmapFromPath(string path, int reduceRatio = 2, bool autoReduceRatio = false)
        {
            Bitmap bmp = null;
            // A null or blank path skips decoding and yields null, after running through the retry
            // chain if auto-reduction is on.
            if (!string.IsNullOrWhiteSpace (path))
            {
                FileInputStream imageInputStream = null;
                try 
                {
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InPurgeable = true;
                    options.InInputShareable = true;
					if (reduceRatio > 0)
					{
						options.InSampleSize = reduceRatio;
					}
                    // The file is opened as a Java stream so its descriptor can be handed to the
                    // decoder; the finally block closes it whether decoding succeeds or not.
                    imageInputStream = new FileInputStream(new Java.IO.File(path));
                    if (imageInputStream != null)
                    {
                        bmp = BitmapFactory.DecodeFileDescriptor(imageInputStream.FD, null, options);
                        // Fix rotation for images taken from camera
                        if (bmp != null)
                        {
                            Android.Media.ExifInterface exif = new Android.Media.ExifInterface(path);
                            // The EXIF orientation is read from the same file, and a missing tag
                            // counts as Normal.
                            var rotation = (Orientation)exif.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, (int)Orientation.Normal);

                            var matrix = new Matrix();
                            bool needsRotate = false;
                            // Only the three pure rotations are handled; any other EXIF value
                            // leaves the bitmap as decoded.
                            if (rotation == Orientation.Rotate90)
                            {
                                // SENSOR_LANDSCAPE case
                                matrix.PostRotate(90);
                                needsRotate = true;
                            }
                            else if (rotation == Orientation.Rotate180)
                            {
                                // SENSOR_REVERSE_PORTRAIT case
                                matrix.PostRotate(180);
                                needsRotate = true;
                            }
                            else if (rotation == Orientation.Rotate270)
                            {
                                // SENSOR_REVERSE_LANDSCAPE case
                                matrix.PostRotate(270);
                                needsRotate = true;
                            }
                            else 
                            {
                                needsRotate = false;
                            }
                            if (needsRotate)
                            {
                                // Builds a new rotated bitmap from the whole source with filtering
                                // on; for 90 and 270 the width and height swap, e.g. 400x300
                                // becomes 300x400.
                                bmp = Bitmap.CreateBitmap(bmp, 0, 0, bmp.Width, bmp.Height, matrix, true);
                            }
                        }
					}
				}
				catch (Exception ex)
				{
                    SKLog.log(ex);
                    if (ex is OutOfMemoryException)
                    {
                        GC.Collect();
                    }
				}
                // Close file descriptor
                finally
                {
                    if (imageInputStream != null)
                    {
                        try
                        {
                            imageInputStream.Close();
                        }
                        catch (Exception ex)
                        {
                            SKLog.log(ex);
                        }
                    }
                }
            }
            // Same doubling retry as bitmapFromStream, but here the file is simply reopened on
            // each attempt, so nothing has to be rewound.
            if (autoReduceRatio && bmp == null && reduceRatio < 512)
            {
                return bitmapFromPath(path, reduceRatio * 2, true);
            }
            return bmp;
        }

        /// <summary>
        /// Load image from path and set imageview image content.
        /// </summary>
        /// <returns><c>true</c>, if the image was loaded, <c>false</c> otherwise.</returns>
        /// <param name="iv">Iv.</param>
        /// <param name="path">Path.</param>
        public static bool loadImageFromPath(ImageView iv, string path, int reduceRatio = 2)
        {
            // Uses bitmapFromPath without auto-reduction, so a decode that fails at the given
            // ratio leaves the view unchanged and returns false.
            if (iv != null)
            {
                Bitmap thumbnailImage = bitmapFromPath(path, reduceRatio);
                if (thumbnailImage != null)
                {
                    iv.SetImageBitmap(thumbnailImage);
					return true;
                }
            }
			return false;
        }

        /// <summary>
        /// Load image from path and set imageview image content async.
        /// </summary>
        /// <returns>The image from path async.</returns>
        /// <param name="iv">Iv.</param>
        /// <param name="path">Path.</param>
        public async static void loadImageFromPathAsync(ImageView iv, string path, WeakReference refActivity)
        {
            // Declared async void, so callers cannot await it or observe errors; failures inside
            // the try are logged by the catch below.
            if (iv != null && !string.IsNullOrWhiteSpace (path)) 
            {
                FileInputStream fs = null;
                try
                {
                    BitmapFactory.Options options = new BitmapFactory.Options();
                    options.InPurgeable = true;
                    options.InInputShareable = true;
                    // Fixed sample size 2 and no EXIF rotation, unlike bitmapFromPath.
                    options.InSampleSize = 2;
                    Java.IO.File file = new Java.IO.File(path);
                    fs = new Java.IO.FileInputStream(file);
                    if (fs != null)
                    {
						// The decode is awaited while the file stays open; the finally block
						// closes it only after the await completes or fails.
						Bitmap bmp = await BitmapFactory.DecodeFileDescriptorAsync(fs.FD, null, options);
						// The bitmap is applied only if the weakly held target is still alive and
						// is an Activity, posting the call to its UI thread; otherwise the decoded
						// bitmap is dropped.
						if (bmp != null && refActivity.IsAlive && refActivity.Target is Activity)
						{
							((Activity)refActivity.Target).RunOnUiThread(() =>
							{
								iv.SetImageBitmap(bmp);   
							});
						}
                    }
                }
                catch (Exception ex)
                {
                    SKLog.log(ex);
                    if (ex is OutOfMemoryException)
                    {
                        GC.Collect();
                    }
                }
                // Close file descriptor
                finally
                {
                    if (fs != null)
                    {
                        try
                        {
                            fs.Close();
                        }
                        catch (Exception ex)
                        {
                            SKLog.log(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Booleans from resource.
        /// </summary>
        /// <returns><c>true</c>, if from resource was gotten, <c>false</c> otherwise.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="defaultValue">If set to <c>true</c> default value.</param>
        public static bool booleanFromResource(int id, bool defaultValue = false)
        {
            // Only the exact strings "T" and "F" count; anything else, such as "true" or a
            // lowercase "t", returns defaultValue.
            String value = Application.Context.Resources.GetString (id);
            if ("T".Equals (value)) {
                return true;
            }
            if ("F".Equals (value)) {
                return false;
            }
            return defaultValue;
        }

        /// <summary>
        /// Dips to px.
        /// </summary>
        /// <returns>The to px.</returns>
        /// <param name="dip">Dip.</param>
        public static int dipToPx(float dip)
        {
            // ApplyDimension multiplies by the display density and the cast truncates, e.g. 10 dip
            // at density 2.75 is 27.5, returned as 27.
            return (int)Android.Util.TypedValue.ApplyDimension (Android.Util.ComplexUnitType.Dip, dip, Application.Context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// Gets the display density.
        /// </summary>
        /// <returns>The display density.</returns>
        public static float getDisplayDensity()
        {
            return Application.Context.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// Gets the size of the screen.
        /// </summary>
        /// <returns>The screen size.</returns>
        public static Point getScreenSize(Activity activity)
        {
            Point size = new Point();
            // Without an activity the window manager is taken from the application context; either
            // way the default display fills in the point.
            if (activity == null)
            {
                var manager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                manager.DefaultDisplay.GetSize(size);
            }
            else
            {
                activity.WindowManager.DefaultDisplay.GetSize(size);
            }
            return size;
        }

        protected static int getResourceIdForFile(string type, string filePath, Context context)
        {
            // The name passes through SKFSUtils.LastPathComponent and RemoveExtension and is
            // lowercased. It is then looked up in the given resource type under
            // SKCostants.PackageName. GetIdentifier returns 0 when no match exists, and 0 is also
            // the result for a null context.
            string fileName = SKFSUtils.LastPathComponent(filePath);
            fileName = SKFSUtils.RemoveExtension(fileName);
            fileName = fileName.ToLower();
            int resourceId = 0;
            if (context != null)
            {
                resourceId = context.Resources.GetIdentifier(fileName, type, SKCostants.PackageName);
            }
            return resourceId;
        }

        /// <summary>
        /// Gets resource id for file inside mipmap
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="context">Context.</param>
        public static int getResourceIdForMipmap(string filePath, Context context)
        {
            return getResourceIdForFile("mipmap", filePath, context);
        }

        /// <summary>
        /// Gets resource id for file inside drawable
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="context">Context.</param>
        public static int getResourceIdForDrawable(string filePath, Context context)
        {
            return getResourceIdForFile("drawable", filePath, context);
        }

        /// <summary>
        /// Manages the exception.
        /// </summary>
        /// <param name="ex">Ex.</param>
        /// <param name="context">Context.</param>
        /// <param name="isRecoverable">If set to <c>true</c> is recoverable.</param>
        public static void manageException(Exception ex, Context context, bool isRecoverable) {
			// Starts empty, so a null exception still produces a dialog or a log entry, just with
			// no text.
			string messaggioErrore = "";
			if (ex != null)
			{
				// For a Java InvocationTargetException the wrapped Cause supplies the message,
				// site and stack trace, so the report describes the underlying failure.
				if (ex is Java.Lang.Reflect.InvocationTargetException)
				{
					Java.Lang.Reflect.InvocationTargetException ex2 = (Java.Lang.Reflect.InvocationTargetException)ex;
					messaggioErrore = "Si è verificato un errore.\r\n\r\nMessaggio:\r\n" + ex2.Cause.Message + "\r\n\r\nPosizione errore:\r\n" + ex2.Cause.TargetSite + "\r\n\r\nInformazioni aggiuntive:\r\n" + ex2.Cause.StackTrace;
				}
				else 
				{
					messaggioErrore = "Si è verificato un errore.\r\n\r\nMessaggio:\r\n" + ex.Message + "\r\n\r\nPosizione errore:\r\n" + ex.TargetSite + "\r\n\r\nInformazioni aggiuntive:\r\n" + ex.StackTrace;
				}
			}
			if (context != null)
			{
				Activity activity = null;
                // Only an Activity can post to its UI thread and go back; other contexts still get
                // the dialog but no back navigation.
                if (context is Activity)
                {
                    activity = (Activity)context;
                }
				Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(context);
				alert.SetTitle("Attenzione");
				alert.SetMessage(messaggioErrore);
				alert.SetNeutralButton("OK", (sender, e) => 
				{
                    // When OK is tapped, recoverable errors go back one screen, with any failure
                    // of OnBackPressed ignored; unrecoverable ones kill the whole process.
                    if (isRecoverable)
                    {
                        if (activity != null)
                        {
                            try
                            {
								activity.OnBackPressed();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else 
                    {
                        // Close Application
						Android.OS.Process.KillProcess (Android.OS.Process.MyPid());
                    }
				});
				// With an activity the dialog is shown from its UI thread, so this method can be
				// called from background threads; any other context shows it on the calling
				// thread.
				if (activity != null)
				{
					activity.RunOnUiThread(() =>
					{
						alert.Show();
					});
				}
				else 
				{
					alert.Show ();
				}
			}
			// Log error
			else 
			{
                // Without a context nothing is shown and the message only goes to the error log.
                SKLog.error(messaggioErrore);
			}

			// Runs in every branch, so a progress HUD left open by the failed operation is
			// dismissed.
			TaltaDex.UI.SKProgressHud.SharedInstance.Hide(false);
		}

        /// <summary>
        /// Convert pixel to dip
        /// </summary>
        /// <param name="pixelValue">Pixel value.</param>
        public static int pxToDip(float pixelValue)
        {
            // Divides by density and truncates, e.g. 100 px at density 3 gives 33.
            return (int)(pixelValue / Application.Context.Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Is Phone or Table tablet?
        /// </summary>
        /// <returns><c>true</c>, if phone was ised, <c>false</c> otherwise.</returns>
        /// <param name="context">Context.</param>
        public static bool isPhone(Context context)
        {
            // Uses the physical dpi of each axis rather than the density scale, e.g. 1080x1920 at
            // 440 dpi is about 2.45 by 4.36 inches, a 5.0 inch diagonal, so a phone.
            var metrics = context.Resources.DisplayMetrics;
            var widthInches = metrics.WidthPixels / metrics.Xdpi;
            var heightInches = metrics.HeightPixels / metrics.Ydpi;
            // A diagonal under 6 inches counts as a phone; exactly 6 or more returns false, i.e.
            // tablet.
            var diagonalInches = Math.Sqrt(Math.Pow(widthInches, 2) + Math.Pow(heightInches, 2));

            //---------------------------------------------
            // If diagonal gt 6 tablet, else phone.
            return diagonalInches < 6;
        }
    }
}
