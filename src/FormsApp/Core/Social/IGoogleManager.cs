using System;

namespace FormsApp.Core.Social
{
    /// <summary>
    /// Google sign-in, implemented by the platform: Login calls back with the signed-in user, or
    /// with null and a message.
    /// </summary>
    public interface IGoogleManager
    {
        void Login(Action<GoogleUser, string> OnLoginComplete);
        void Logout();
    }
}
