/*
 * Android entry activity, locked to portrait. OnCreate sets up shared helpers, image caching,
 * Xamarin.Forms and maps, then loads the App and registers the Google and Facebook sign-in
 * managers. Activity results for sign-in go to those managers, and memory-pressure callbacks clear
 * the image memory cache. On each resume the location permission is checked and may be requested,
 * and the result of that request sets AppSingleton.IsLocationEnabled.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using FFImageLoading;
using FFImageLoading.Forms.Platform;
using FormsApp.Core;
using TaltaDex;
using TaltaDex.Helpers;
using SymeNia;
using TaltaDex.UI;
using static Xamarin.Forms.Platform.Android.FormsAppCompatActivity;

namespace FormsApp.Droid
{
    [Activity(Label = "Apennines Discovery", Icon = "@mipmap/ic_launcher", Theme = "@style/MyTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MainActivity : GarveVelActivity
    {
        #region Lifecycle
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            // These layout resources are assigned before base.OnCreate and LoadApplication run
            // further down.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            SKAndroidProgressHud.initSharedInstance(this);
            SKCostants.initSharedInstance(this);
            AppSingleton.initSharedInstance(SKAppPlatform.Android, null);
            SKLocalization.initSharedInstance(null, true, false);
            Acr.UserDialogs.UserDialogs.Init(this);
            #region Cache
            // The cached-image renderer is set up before Xamarin.Forms.Init, ahead of any page
            // being created.
            CachedImageRenderer.Init(true);
            #endregion
            #region Xamarin
            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            Xamarin.FormsMaps.Init(this, bundle);
            Xamarin.FormsGoogleMaps.Init(this, bundle, null);
            SKDroidLocationManager.initSharedInstance(SKLocationAccuracy.Hight, false);
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();
            // LoadApplication runs only after every Init call above, so the App starts with maps,
            // location and renderers already set up.
            LoadApplication(new App());

            // OnActivityResult gets the Facebook manager through this registration and casts it to
            // FacebookManager.
            Xamarin.Forms.DependencyService.Register<Core.Social.IGoogleManager, GoogleManager>();
            Xamarin.Forms.DependencyService.Register<Core.Social.IFacebookManager, FacebookManager>();
            #endregion
        }

        public override void OnTrimMemory([global::Android.Runtime.GeneratedEnum] global::Android.Content.TrimMemory level)
        {
            // This runs for every trim level: it empties the image memory cache and then forces a
            // blocking collection of all generations.
            ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnTrimMemory(level);
        }

        public override void OnLowMemory()
        {
            ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnLowMemory();
        }

        protected override void OnActivityResult(int requestCode, [global::Android.Runtime.GeneratedEnum] global::Android.App.Result resultCode, Android.Content.Intent data)
        {
            #region Profile
            // A Google sign-in result returns early. Neither the Facebook callback nor
            // base.OnActivityResult sees this request code.
            if (requestCode == GoogleManager.RC_SIGN_IN)
            {
                GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);

                // GmsCore callback.
                GoogleManager.Instance.OnAuthCompleted(result);
                return;
            }

            // Every other result goes to the Facebook callback manager. This is skipped when no
            // manager is resolved.
            var manager = Xamarin.Forms.DependencyService.Get<FormsApp.Core.Social.IFacebookManager>();
            if (manager != null)
            {
                (manager as FacebookManager)._callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
            }

            base.OnActivityResult(requestCode, resultCode, data);
            #endregion
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This runs on every resume. Only fine location counts as enabled.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                AppSingleton.IsLocationEnabled = true;
            }
            else
            {
                // With no rationale to show, the flag is cleared. If a rationale should be shown,
                // the flag keeps its old value. Either way, permission is requested again.
                if (!ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.AccessFineLocation))
                {
                    AppSingleton.IsLocationEnabled = false;
                }

                // Fine and coarse location are requested together, with request code 1, on each
                // resume where fine location is not granted.
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.AccessFineLocation, Android.Manifest.Permission.AccessCoarseLocation }, 1);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [global::Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {

            // The request code is not checked. Only the first entry, fine location, sets the flag.
            // An empty result array, as when the request is cancelled, leaves the flag unchanged.
            if (grantResults.Length > 0)
            {
                if (grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    AppSingleton.IsLocationEnabled = true;
                }
                else
                {
                    AppSingleton.IsLocationEnabled = false;
                }
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        #endregion
    }
}
