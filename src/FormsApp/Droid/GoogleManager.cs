/*
 * Wraps Google sign-in through a GoogleApiClient. The constructor records itself as Instance and
 * builds the client. Login keeps the callback and starts the sign-in activity with request code
 * RC_SIGN_IN. OnAuthCompleted receives the result and either maps the account to a GoogleUser or
 * reports a cancelled login. Each new instance replaces Instance.
 */
using System;
using Android.App;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using FormsApp.Core.Social;
using TaltaDex;

namespace FormsApp.Droid
{
    /// <summary>
    /// Google sign-in: Login opens the Google sign-in screen, whose answer MainActivity hands
    /// (request code RC_SIGN_IN) to OnAuthCompleted, which calls back with the user or with the
    /// failure.
    /// </summary>
    public class GoogleManager : Java.Lang.Object, IGoogleManager
    {
        /// <summary>
        /// The activity's result handler matches this code to route the sign-in result to
        /// OnAuthCompleted.
        /// </summary>
        public const int RC_SIGN_IN = 9001;

        public static GoogleManager Instance { get; private set; }

        private Action<GoogleUser, string> _onLoginComplete;
        private GoogleApiClient _googleApiClient;

        public GoogleManager()
        {
            // Static handle so the activity can reach this object; the last instance constructed
            // replaces any earlier one.
            Instance = this;
            _googleApiClient = new GoogleApiClient.Builder(Application.Context).AddApi(Auth.GOOGLE_SIGN_IN_API).Build();
        }

        public void Login(Action<GoogleUser, string> onLoginComplete)
        {
            _onLoginComplete = onLoginComplete;
            ((Activity)Xamarin.Forms.Forms.Context).StartActivityForResult(Auth.GoogleSignInApi.GetSignInIntent(_googleApiClient), RC_SIGN_IN);
        }

        public void Logout()
        {
            Auth.GoogleSignInApi.SignOut(_googleApiClient);
        }

        public void OnAuthCompleted(GoogleSignInResult result)
        {
            if (result.IsSuccess)
            {
                GoogleSignInAccount account = result.SignInAccount;
                // An empty message means success. An empty PhotoUrl becomes a null Picture rather
                // than an invalid Uri.
                _onLoginComplete?.Invoke(new GoogleUser()
                {
                    UserID = account.Id,
                    FirstName = account.GivenName,
                    LastName = account.FamilyName,
                    Email = account.Email,
                    Picture = string.IsNullOrEmpty(account.PhotoUrl) ? null : new Uri(account.PhotoUrl)
                }, string.Empty);
            }
            else
            {
                // Every unsuccessful result, not only a cancel, reports the localized "cancelled"
                // text with a null user.
                _onLoginComplete?.Invoke(null, SKLocalization.Instance.localizedString("Login_cancelled"));
            }
        }
    }
}
