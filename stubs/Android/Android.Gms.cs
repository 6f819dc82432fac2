// Stand-in for the sign-in services on the phone (plain): Google Play services sign-in and Facebook login, with the JSON
// object the Facebook graph answers in. Each signs in the account its setting gives, "id,email,first name,last name"
// with an optional ",picture address": SIGNIN_GOOGLE_ACCOUNT and SIGNIN_FACEBOOK_ACCOUNT; without it the user cancels.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Gms;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Android.OS;
using Org.Json;

namespace Android.Gms
{
    // The account a sign-in setting gives: id, email, first name, last name, picture (null: none given).
    sealed class SignInAccount
    {
        public string Id, Email, FirstName, LastName, Picture;

        public static SignInAccount FromSetting(string name)
        {
            string[] parts = (Environment.GetEnvironmentVariable(name) ?? "").Split(',');
            if (parts.Length < 4 || parts[0].Trim().Length == 0)
                return null;
            return new SignInAccount { Id = parts[0].Trim(), Email = parts[1].Trim(), FirstName = parts[2].Trim(), LastName = parts[3].Trim(), Picture = parts.Length > 4 ? parts[4].Trim() : null };
        }
    }

    // The intent that opens a sign-in screen; its answer carries the account signed in.
    sealed class SignInIntent : Intent
    {
        readonly string setting;

        public SignInIntent(string action, string setting) : base(action) { this.setting = setting; }

        public SignInAccount Account { get; private set; }

        internal override Result Answer(out Intent data)
        {
            var answer = new SignInIntent(Action, setting) { Account = SignInAccount.FromSetting(setting) };
            data = answer;
            return answer.Account != null ? Result.Ok : Result.Canceled;
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
        internal Api(string name) { Name = name; }

        public string Name { get; }
    }

    public class Statuses : Java.Lang.Object
    {
        internal Statuses(int statusCode, string statusMessage) { StatusCode = statusCode; StatusMessage = statusMessage; }

        public int StatusCode { get; }
        public string StatusMessage { get; }
        public bool IsSuccess { get { return StatusCode == 0; } }
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        internal readonly List<Api> Apis = new List<Api>();

        public class Builder : Java.Lang.Object
        {
            readonly GoogleApiClient client = new GoogleApiClient();

            public Builder(Context context) { }

            public Builder AddApi(Api api)
            {
                client.Apis.Add(api);
                return this;
            }

            public GoogleApiClient Build() { return client; }
        }
    }
}

namespace Android.Gms.Auth.Api
{
    public static class Auth
    {
        public static readonly Common.Apis.Api GOOGLE_SIGN_IN_API = new Common.Apis.Api("Auth.GOOGLE_SIGN_IN_API");
        public static IGoogleSignInApi GoogleSignInApi { get; } = new SignInApi();

        class SignInApi : IGoogleSignInApi
        {
            public Intent GetSignInIntent(GoogleApiClient client)
            {
                if (!client.Apis.Contains(GOOGLE_SIGN_IN_API))
                    throw new InvalidOperationException("GoogleApiClient is not configured to use the Auth.GOOGLE_SIGN_IN_API");
                return new SignInIntent("com.google.android.gms.auth.GOOGLE_SIGN_IN", "SIGNIN_GOOGLE_ACCOUNT");
            }

            public GoogleSignInResult GetSignInResultFromIntent(Intent data)
            {
                SignInAccount account = (data as SignInIntent)?.Account;
                return new GoogleSignInResult(account == null ? null : new GoogleSignInAccount(account), account == null ? new Statuses(12501, "Sign in cancelled") : new Statuses(0, null));
            }

            public void SignOut(GoogleApiClient client) { }
        }
    }

    public interface IGoogleSignInApi
    {
        Intent GetSignInIntent(GoogleApiClient client);
        GoogleSignInResult GetSignInResultFromIntent(Intent data);
        void SignOut(GoogleApiClient client);
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public class GoogleSignInAccount : Java.Lang.Object
    {
        internal GoogleSignInAccount(SignInAccount account)
        {
            Id = account.Id; Email = account.Email; GivenName = account.FirstName; FamilyName = account.LastName; PhotoUrl = account.Picture;
        }

        public string Id { get; }
        public string Email { get; }
        public string GivenName { get; }
        public string FamilyName { get; }
        public string PhotoUrl { get; }
    }

    public class GoogleSignInResult : Java.Lang.Object
    {
        internal GoogleSignInResult(GoogleSignInAccount account, Statuses status) { SignInAccount = account; Status = status; }

        public GoogleSignInAccount SignInAccount { get; }
        public Statuses Status { get; }
        public bool IsSuccess { get { return Status.IsSuccess; } }
    }
}

namespace Xamarin.Facebook
{
    public interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() { return new CallbackManager(); }
    }

    // Hands an activity result to the callback registered for its request code.
    class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        internal readonly Dictionary<int, Action<int, Intent>> Callbacks = new Dictionary<int, Action<int, Intent>>();

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (!Callbacks.TryGetValue(requestCode, out var callback))
                return false;
            callback(resultCode, data);
            return true;
        }
    }

    public interface IFacebookCallback
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public class FacebookException : Java.Lang.Exception
    {
        public FacebookException(string message) : base(message) { }
    }

    public class AccessToken : Java.Lang.Object
    {
        internal AccessToken(SignInAccount account) { Account = account; Token = Guid.NewGuid().ToString("N"); }

        internal SignInAccount Account { get; }
        public string Token { get; }
        public string UserId { get { return Account.Id; } }
    }

    public class GraphResponse : Java.Lang.Object
    {
    }

    // The graph's answer about the signed-in user ("me"), as the callback gets it.
    public class GraphRequest : Java.Lang.Object
    {
        readonly AccessToken token;
        readonly IGraphJSONObjectCallback callback;

        GraphRequest(AccessToken token, IGraphJSONObjectCallback callback) { this.token = token; this.callback = callback; }

        public interface IGraphJSONObjectCallback
        {
            void OnCompleted(JSONObject @object, GraphResponse response);
        }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) { return new GraphRequest(accessToken, callback); }

        public void ExecuteAsync()
        {
            SignInAccount account = token.Account;
            var me = new Dictionary<string, object> { ["id"] = account.Id, ["email"] = account.Email, ["first_name"] = account.FirstName, ["last_name"] = account.LastName };
            if (!string.IsNullOrEmpty(account.Picture))
                me["picture"] = new { data = new { url = account.Picture } };
            string json = JsonSerializer.Serialize(me);
            MainLoop.Post(() => callback.OnCompleted(new JSONObject(json), new GraphResponse()));
        }
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken accessToken) { AccessToken = accessToken; }

        public AccessToken AccessToken { get; }
    }

    public class LoginManager : Java.Lang.Object
    {
        // The request code the login screen answers with.
        const int LoginRequestCode = 0xface;

        public static LoginManager Instance { get; } = new LoginManager();

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManager)callbackManager).Callbacks[LoginRequestCode] = (resultCode, data) =>
            {
                SignInAccount account = (data as SignInIntent)?.Account;
                if (resultCode == (int)Result.Ok && account != null)
                    callback.OnSuccess(new LoginResult(new AccessToken(account)));
                else
                    callback.OnCancel();
            };
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            activity.StartActivityForResult(new SignInIntent("com.facebook.LOGIN", "SIGNIN_FACEBOOK_ACCOUNT"), LoginRequestCode);
        }

        public void LogOut() { }
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly JsonElement element;

        public JSONObject(string json) { element = JsonDocument.Parse(json).RootElement; }

        JSONObject(JsonElement element) { this.element = element; }

        public bool Has(string name) { return element.TryGetProperty(name, out _); }

        public string GetString(string name) { return Get(name).ToString(); }

        public string OptString(string name) { return element.TryGetProperty(name, out JsonElement value) ? value.ToString() : ""; }

        public JSONObject GetJSONObject(string name) { return new JSONObject(Get(name)); }

        JsonElement Get(string name)
        {
            if (!element.TryGetProperty(name, out JsonElement value))
                throw new JSONException("No value for " + name);
            return value;
        }

        public override string ToString() { return element.GetRawText(); }
    }

    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }
}
