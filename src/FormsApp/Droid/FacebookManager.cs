/*
 * Links the Facebook Android SDK to IFacebookManager. The constructor registers this object as the
 * login callback, and Login stores the caller's callback before starting the login. The SDK then
 * calls OnSuccess, OnCancel or OnError. OnSuccess sends a graph "me" request, and its reply
 * arrives in OnCompleted, which maps the profile to a FacebookUser. Only the callback from the
 * latest Login call is kept, and every result goes to it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using FormsApp.Core.Social;
using Org.Json;
using TaltaDex;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace FormsApp.Droid
{
    /// <summary>
    /// Facebook login: Login opens the Facebook login screen, whose answer MainActivity hands to
    /// _callbackManager; a successful login then asks the graph for the user's profile and calls
    /// back with it.
    /// </summary>
    public class FacebookManager : Java.Lang.Object, IFacebookManager, IFacebookCallback, GraphRequest.IGraphJSONObjectCallback
    {
        /// <summary>
        /// Public so the activity result can be handed to it; the SDK routes results through it to
        /// this object's callbacks.
        /// </summary>
        public ICallbackManager _callbackManager;

        private Action<FacebookUser, string> _onLoginComplete;

        public FacebookManager()
        {
            _callbackManager = CallbackManagerFactory.Create();
            // Registers this instance on the shared LoginManager, so the SDK reports login results
            // to the methods below.
            LoginManager.Instance.RegisterCallback(_callbackManager, this);
        }

        public void Login(Action<FacebookUser, string> onLoginComplete)
        {
            _onLoginComplete = onLoginComplete;
            // Casts the Forms context to an Activity and asks for the public profile and email
            // read permissions.
            LoginManager.Instance.LogInWithReadPermissions((Activity)Xamarin.Forms.Forms.Context, new List<string> { "public_profile", "email" });
        }

        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }

        public void OnCancel()
        {
            _onLoginComplete?.Invoke(null, SKLocalization.Instance.localizedString("Login_cancelled"));
        }

        public void OnError(FacebookException error)
        {
            _onLoginComplete?.Invoke(null, error.Message);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Passes this object as the graph callback, so the caller is told only later, in
            // OnCompleted, and not here.
            GraphRequest.NewMeRequest(((LoginResult)result).AccessToken, this).ExecuteAsync();
        }

        public void OnCompleted(JSONObject json, GraphResponse response)
        {
            // GetString("id") throws if the id is absent, while OptString gives an empty string
            // for a missing field. Picture is read from picture.data.url. An empty message tells
            // the caller the login succeeded.
            _onLoginComplete?.Invoke(new FacebookUser()
            {
                Id = json.GetString("id"),
                FirstName = json.OptString("first_name"),
                LastName = json.OptString("last_name"),
                Email = json.OptString("email"),
                Picture = json.Has("picture") ? json.GetJSONObject("picture").GetJSONObject("data").GetString("url") : null
            }, string.Empty);
        }
    }
}
