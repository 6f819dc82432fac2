/*
 * Implements the shared IPlatformServices interface on Android by forwarding calls to
 * DroidPlatformServices and adding the current Forms.Context as the Android context. Most calls
 * cast that context to Activity with as, so a context that is not an Activity reaches the helper
 * as null.
 */
using System;
using Android.Content;
using Xamarin.Forms;
using System.Drawing;
using Android.Text;
using Android.Net;
using System.Dynamic;
using System.Linq.Expressions;
using Xamarin.Forms.Platform.Android;
using Android.App;
using SymeNia.SymeNia.dependencyServices;
using Android.Webkit;
using Android.Graphics;
using Android.Runtime;
using Android.OS;
using DorviNor;
using TaltaDex.TaltaDex.dependencyServices;

[assembly: Dependency(typeof(DorviNor.Droid.dependencyServices.DroidFormsPlatformServices))]

namespace DorviNor.Droid.dependencyServices
{
	public class DroidFormsPlatformServices : DroidPlatformServices, IPlatformServices
	{
        // IPlatformServices
        public bool SendMail(string to, string cc, string ccn, string subject, string body, bool isHtml, string[] attachmentsPath, Action<bool, string> sendResult)
        {
            // Passes every argument through unchanged, including the sendResult callback, with the
            // context as given rather than cast.
            return DroidPlatformServices.SendMail(to, cc, ccn, subject, body, isHtml, attachmentsPath, sendResult, Forms.Context);
        }

        public void StayAwake(bool status) { DroidPlatformServices.StayAwake(status, Forms.Context as Android.App.Activity); }

        /// <summary>
        /// KeepWiFiAwake, like SendMail, receives Forms.Context without a cast.
        /// </summary>
        public bool KeepWiFiAwake(bool status) { return DroidPlatformServices.KeepWiFiAwake(status, Forms.Context); }

        /// <summary>
        /// The one-argument form forwards a null mime type, leaving the choice to the helper.
        /// </summary>
        public bool ShareFile(string filePath) { return DroidPlatformServices.ShareFile(filePath, null, Forms.Context as Android.App.Activity); }

        public bool ShareFile(string filePath, string mime) { return DroidPlatformServices.ShareFile(filePath, mime, Forms.Context as Android.App.Activity); }

        public bool ShareUrl(string url) { return DroidPlatformServices.ShareUrl(url, Forms.Context as Android.App.Activity); }

        public bool OpenFile(string filePath, string mime) { return DroidPlatformServices.OpenFile(filePath, mime, Forms.Context as Android.App.Activity); }

        public bool WatermarkImage(string imagePath, string watermarkPath, string outputPath) { return DroidPlatformServices.WatermarkImage(imagePath, watermarkPath, outputPath, Forms.Context as Android.App.Activity); }

        /// <summary>
        /// FrameImage and GetImageSize call overloads that take an Activity, resolved against the
        /// inherited DroidPlatformServices members.
        /// </summary>
        public bool FrameImage(string imagePath, string framePath, string outputPath, ImageFramingOptions options) { return FrameImage(imagePath, framePath, outputPath, options, Forms.Context as Android.App.Activity); }

        public System.Drawing.Size GetImageSize(string imagePath) { return GetImageSize(imagePath, Forms.Context as Android.App.Activity); }

        public bool SaveImageAsJpeg(String imagePath, String outputPath, float quality) { return false; }

        public bool CreateImageThumb(String imagePath, String outputPath, System.Drawing.Size size, bool maintainAspect = true, bool allowEnlarge = true, bool autoRotate = true) { return false; }

        public bool AutorotateImageAtPath(string imagePath) { return false; }
               
    }
}
