using System;

namespace FormsApp.Core.Social
{
    /// <summary>
    /// Facebook sign-in, implemented by the platform: Login calls back with the signed-in user, or
    /// with null and a message.
    /// </summary>
    public interface IFacebookManager
    {
        void Login(Action<FacebookUser, string> OnLoginComplete);
        void Logout();
    }
}
