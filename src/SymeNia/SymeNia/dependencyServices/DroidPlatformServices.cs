#region

using System;
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using System.Net.Sockets;
using Android.Bluetooth;
using TaltaDex.TaltaDex.interfaces;

#endregion

namespace SymeNia.SymeNia.dependencyServices
{
    /// <summary>
    /// Static helpers for Android platform tasks. They send email, share or open files and share
    /// URLs through chooser intents, keep the screen or Wi‑Fi awake, stamp or frame images, and
    /// read image sizes. File paths are turned into content URIs by InternalContentProvider before
    /// being handed to other apps. The image methods decode with BitmapFactory, draw onto a Canvas,
    /// write a quality-90 JPEG, recycle their bitmaps, and log any exception and return false.
    /// </summary>
    public class DroidPlatformServices
    {
        // ************************************************************************
        public const int EMAIL_REQUEST_CODE = 9525;

        /// <summary>
        /// Recipient strings are comma-separated lists, split into the string arrays the email
        /// extras expect. For example, "a,b" becomes two addresses, with any spaces kept as typed.
        /// Returns true once the chooser is started, which says nothing about whether a mail was
        /// sent.
        /// </summary>
        public static bool SendMail(string to, string cc, string ccn, string subject, string body, bool isHtml,
            string[] attachmentsPath, Action<bool, string> sendResult, Context context)
        {
            var email = new Intent();
            email.SetAction(Intent.ActionSend);

            if (!string.IsNullOrEmpty(to))
            {
                email.PutExtra(Intent.ExtraEmail, to.Split(','));
            }

            if (!string.IsNullOrEmpty(cc))
            {
                email.PutExtra(Intent.ExtraCc, cc.Split(','));
            }

            if (!string.IsNullOrEmpty(ccn))
            {
                email.PutExtra(Intent.ExtraBcc, ccn.Split(','));
            }

            if (!string.IsNullOrEmpty(subject))
            {
                email.PutExtra(Intent.ExtraSubject, subject);
            }

            if (!string.IsNullOrEmpty(body))
            {
                email.PutExtra(Intent.ExtraText, body);
            }

            email.SetType(isHtml ? "text/html" : "text/plain");

            // attachment
            // https://stackoverflow.com/questions/2264622/android-multiple-email-attachments-using-intent
            if (attachmentsPath != null && attachmentsPath.Length > 0)
            {
                // Several attachments need the SEND_MULTIPLE action with a parcelable URI list in
                // ExtraStream, so the action set above is replaced here.
                email.SetAction(Intent.ActionSendMultiple);

                var uris = new List<IParcelable>();
                foreach (var path in attachmentsPath)
                {
                    uris.Add(TaltaDex.Helpers.InternalContentProvider.CreateUriForPath(context, path));
                }

                email.PutParcelableArrayListExtra(Intent.ExtraStream, uris);
            }

            var emailChooser = Intent.CreateChooser(email, TaltaDex.SKLocalization.Instance.localizedString("Email"));

            context.StartActivity(emailChooser);

            return true;
        }

        /// <summary>
        /// KeepScreenOn is a window flag, so it applies only while this activity's window is shown.
        /// </summary>
        public static void StayAwake(bool status, Activity activity)
        {
            if (activity != null)
            {
                if (status)
                {
                    activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                }
                else
                {
                    activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                }
            }
        }

        /// <summary>
        /// One shared lock, created lazily on the first call that has a usable context.
        /// </summary>
        protected static Android.Net.Wifi.WifiManager.WifiLock WiFiLock;

        public static bool KeepWiFiAwake(bool status, Context context)
        {
            if (context != null)
            {
                if (WiFiLock == null)
                {
                    var wifiManager = context.GetSystemService(Context.WifiService) as Android.Net.Wifi.WifiManager;
                    if (wifiManager != null)
                    {
                        WiFiLock = wifiManager.CreateWifiLock(Android.Net.WifiMode.Full,
                            "DroidPlatformServices.KeepWiFiAwake");

                        // Not reference-counted, so one Release undoes any number of Acquire calls
                        // and repeated true calls do not stack.
                        WiFiLock.SetReferenceCounted(false);
                    }
                }

                if (WiFiLock == null)
                {
                    return false;
                }

                if (status)
                {
                    WiFiLock.Acquire();
                }
                else
                {
                    WiFiLock.Release();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Even a single file goes out as SEND_MULTIPLE with a one-item list. A null mime falls
        /// back to application/octet-stream.
        /// </summary>
        public static bool ShareFile(string filePath, string mime, Activity activity)
        {
            if (activity != null && !string.IsNullOrWhiteSpace(filePath))
            {
                var pathArray = new List<IParcelable>();
                pathArray.Add(TaltaDex.Helpers.InternalContentProvider.CreateUriForPath(activity, filePath));

                var intent = new Intent();
                intent.SetAction(Intent.ActionSendMultiple);
                intent.SetType(mime ?? "application/octet-stream");
                intent.PutParcelableArrayListExtra(Intent.ExtraStream, pathArray);

                var chooserIntent =
                    Intent.CreateChooser(intent, TaltaDex.SKLocalization.Instance.localizedString("Share"));

                activity.StartActivity(chooserIntent);
            }

            return false;
        }

        public static bool OpenFile(string filePath, string mime, Activity activity)
        {
            if (activity != null && !string.IsNullOrWhiteSpace(filePath))
            {
                var intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(TaltaDex.Helpers.InternalContentProvider.CreateUriForPath(activity, filePath), mime);
                // Grants the chosen app read access to the content URI; without it the viewer
                // could not open the file.
                intent.SetFlags(ActivityFlags.GrantReadUriPermission);

                var chooserIntent =
                    Intent.CreateChooser(intent, TaltaDex.SKLocalization.Instance.localizedString("Open file"));
                activity.StartActivity(chooserIntent);
            }

            return false;
        }

        public static bool ShareUrl(string url, Activity activity)
        {
            if (activity != null && !string.IsNullOrWhiteSpace(url))
            {
                ShareCompat.IntentBuilder.From(activity)
                    .SetType("text/plain")
                    .SetChooserTitle(TaltaDex.SKLocalization.Instance.localizedString("Share")).SetText(url)
                    .StartChooser();
            }

            return false;
        }

        public static bool WatermarkImage(string imagePath, string watermarkPath, string outputPath, Activity activity)
        {
            if (!string.IsNullOrEmpty(imagePath) && !string.IsNullOrEmpty(watermarkPath) &&
                !string.IsNullOrEmpty(outputPath))
            {
                try
                {
                    // The watermark is decoded as ARGB_8888 to keep its alpha channel. The photo
                    // is decoded as RGB_565, which uses half the memory and has no alpha, and the
                    // output canvas takes the photo's config.
                    var o = new BitmapFactory.Options
                    {
                        InJustDecodeBounds = false,
                        InDither = false,
                        InPreferredConfig = Bitmap.Config.Argb8888
                    };
                    var watermarkImage = BitmapFactory.DecodeFile(watermarkPath, o);

                    o = new BitmapFactory.Options
                    {
                        InJustDecodeBounds = false,
                        InDither = false,
                        InPreferredConfig = Bitmap.Config.Rgb565
                    };

                    var image = BitmapFactory.DecodeFile(imagePath, o);

                    if (image != null && watermarkImage != null)
                    {
                        // The photo is scaled into a 1024 by 1024 box using AspectFitF, then drawn
                        // to fill the new canvas.
                        var newMaxSize = new System.Drawing.SizeF(1024, 1024);

                        var targetSize = TaltaDex.SKUtils.AspectFitF(new System.Drawing.SizeF(image.Width, image.Height), newMaxSize, false);

                        var newWidth = (int)Math.Floor(targetSize.Width);
                        var newHeight = (int)Math.Floor(targetSize.Height);

                        var newCanvasBitmap = Bitmap.CreateBitmap(newWidth, newHeight, image.GetConfig());
                        var newCanvas = new Canvas(newCanvasBitmap);
                        newCanvas.DrawBitmap(image, null, new Rect(0, 0, newWidth, newHeight), null);

                        var watermarkPreferredSize = new System.Drawing.SizeF(watermarkImage.Width, watermarkImage.Height);

                        // The watermark keeps its own size unless it is larger than the canvas in
                        // either dimension. In that case it is fitted to the target size.
                        if (watermarkPreferredSize.Width > newWidth || watermarkPreferredSize.Height > newHeight)
                        {
                            watermarkPreferredSize = TaltaDex.SKUtils.AspectFitF(watermarkPreferredSize, targetSize, false);
                        }

                        var watermarkWidth = (int)Math.Floor(watermarkPreferredSize.Width);
                        var watermarkHeight = (int)Math.Floor(watermarkPreferredSize.Height);

                        // repeat watermarks
                        var countX = newWidth / watermarkWidth;
                        var countY = newHeight / watermarkHeight;

                        if (countX > 10)
                        {
                            watermarkWidth = newWidth / 11;
                            countX = 10;
                        }

                        if (countY > 10)
                        {
                            watermarkHeight = newHeight / 11;
                            countY = 10;
                        }

                        var gapX = (newWidth - (countX * watermarkWidth)) / countX;
                        var gapY = (newHeight - (countY * watermarkHeight)) / countY;

                        // https://stackoverflow.com/questions/34161907/draw-bitmap-at-a-specific-place-on-a-canvas-in-android-studio
                        var p = new Paint();
                        // Paint alpha runs from 0 to 255, so 51 draws the marks at about 20%
                        // opacity.
                        p.Alpha = 51;

                        for (var y = 0; y < countY; y++)
                        {
                            // Even rows draw countX tiles from the left edge. Odd rows start half
                            // a tile to the left and draw countX + 1 tiles, staggering them like
                            // bricks. Example with width 200 and gap 4: odd-row lefts are -100,
                            // 104, 308 and so on, so the first tile is cut off by the edge.
                            for (var x = 0; x <= countX; x++)
                            {
                                RectF pos;
                                var top = y * (watermarkHeight + gapY);

                                if ((y % 2) == 0)
                                {
                                    if (x == countX)
                                    {
                                        continue;
                                    }

                                    var left = x * (watermarkWidth + gapX);
                                    pos = new RectF(left, top,
                                        left + watermarkWidth,
                                        top + watermarkHeight);
                                }
                                else
                                {
                                    var left = -(watermarkWidth / 2) + x * (watermarkWidth + gapX);
                                    pos = new RectF(left,
                                        top, left + watermarkWidth, top + watermarkHeight);
                                }

                                newCanvas.DrawBitmap(watermarkImage, null, pos, p);
                            }
                        }

                        // FileMode.Create overwrites any existing file at outputPath.
                        using var stream = new System.IO.FileStream(outputPath, System.IO.FileMode.Create);
                        newCanvasBitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                        stream.Close();

                        // Recycle frees the native pixel memory at once rather than waiting for
                        // collection. The bitmaps are recycled only on success, so an exception
                        // leaves this to the garbage collector.
                        image.Recycle();
                        watermarkImage.Recycle();
                        newCanvasBitmap.Recycle();

                        return true;
                    }
                }
                catch (Exception e)
                {
                    TaltaDex.SKLog.log(e);
                }
            }

            return false;
        }

        public bool FrameImage(string imagePath, string framePath, string outputPath,
            TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions options, Activity activity)
        {
            if (!string.IsNullOrEmpty(imagePath) && !string.IsNullOrEmpty(framePath) &&
                !string.IsNullOrEmpty(outputPath))
            {
                try
                {
                    var o = new BitmapFactory.Options
                    {
                        InJustDecodeBounds = false,
                        InDither = false,
                        InPreferredConfig = Bitmap.Config.Argb8888
                    };
                    var frameImage = BitmapFactory.DecodeFile(framePath, o);

                    o = new BitmapFactory.Options
                    {
                        InJustDecodeBounds = false,
                        InDither = false,
                        InPreferredConfig = Bitmap.Config.Rgb565
                    };

                    var bitmap = BitmapFactory.DecodeFile(imagePath, o);

                    if (bitmap != null && frameImage != null)
                    {
                        System.Drawing.Size canvasSize;
                        System.Drawing.Rectangle paintTo;

                        // FillFrame sizes the canvas from the frame image and stretches the photo
                        // over it. Every other option sizes the canvas from the photo, fitted to
                        // 1024 by 1024 with AspectFit.
                        if (options == TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions.FillFrame)
                        {
                            canvasSize = TaltaDex.SKUtils.AspectFit(new System.Drawing.Size(frameImage.Width, frameImage.Height),
                                new System.Drawing.Size(1024, 1024));
                            paintTo = new System.Drawing.Rectangle(0, 0, canvasSize.Width, canvasSize.Height);
                        }
                        else
                        {
                            canvasSize = TaltaDex.SKUtils.AspectFit(new System.Drawing.Size(bitmap.Width, bitmap.Height),
                                new System.Drawing.Size(1024, 1024));

                            var w = canvasSize.Width / 2;
                            var h = canvasSize.Height / 2;

                            // The corner options put the frame in one quarter of the canvas.
                            // Example: on a 1024 by 768 canvas, TopRight gives a rectangle at
                            // (512, 0), 512 wide and 384 high, drawn as Rect(512, 0, 1024, 384).
                            // Any other option covers the whole canvas.
                            switch (options)
                            {
                                default:
                                    paintTo = new System.Drawing.Rectangle(0, 0, canvasSize.Width, canvasSize.Height);
                                    break;

                                case TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions.TopLeft:
                                    paintTo = new System.Drawing.Rectangle(0, 0, w, h);
                                    break;

                                case TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions.TopRight:
                                    paintTo = new System.Drawing.Rectangle(w, 0, w, h);
                                    break;

                                case TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions.BottomLeft:
                                    paintTo = new System.Drawing.Rectangle(0, h, w, h);
                                    break;

                                case TaltaDex.TaltaDex.dependencyServices.ImageFramingOptions.BottomRight:
                                    paintTo = new System.Drawing.Rectangle(w, h, w, h);
                                    break;
                            }
                        }

                        var canvasBitmap = Bitmap.CreateBitmap(canvasSize.Width, canvasSize.Height,
                            bitmap.GetConfig());
                        var canvas = new Canvas(canvasBitmap);

                        // The photo is drawn first so that the frame, with its alpha, lands on top
                        // of it.
                        canvas.DrawBitmap(bitmap, null, new Rect(0, 0, canvasSize.Width, canvasSize.Height),
                            null);
                        canvas.DrawBitmap(frameImage, null,
                            new Rect(paintTo.Left, paintTo.Top, paintTo.Right, paintTo.Bottom), null);

                        using var stream = new System.IO.FileStream(outputPath, System.IO.FileMode.Create);
                        canvasBitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                        stream.Close();

                        bitmap.Recycle();
                        frameImage.Recycle();
                        canvasBitmap.Recycle();

                        return true;
                    }
                }
                catch (Exception e)
                {
                    TaltaDex.SKLog.log(e);
                }
            }

            return false;
        }

        public System.Drawing.Size GetImageSize(string imagePath, Activity activity)
        {
            try
            {
                var o = new BitmapFactory.Options();
                // With InJustDecodeBounds set, BitmapFactory reads only the image header and fills
                // OutWidth and OutHeight without allocating pixels.
                o.InJustDecodeBounds = true;

                BitmapFactory.DecodeFile(imagePath, o);

                return new System.Drawing.Size(o.OutWidth, o.OutHeight);
            }
            catch (Exception e)
            {
                TaltaDex.SKLog.log(e);
            }

            return System.Drawing.Size.Empty;
        }


        public static void LogFirebaseEvent(string eventName, string eventParameter)
        {
        }

    }
}
