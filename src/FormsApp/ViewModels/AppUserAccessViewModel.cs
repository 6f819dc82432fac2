/*
 * Drives sign-in from the user access page through Google or Facebook, or sends the user to the
 * plain login or registration pages. The provider managers come from DependencyService in the
 * constructor; the commands are built first, but their lambdas read the fields only when run. A
 * provider login reports back to OnLoginCompleteGoogle or OnLoginCompleteFacebook, which look the
 * user up on the server by email. They then either attach the provider ID to an existing account,
 * sign in with a stored matching ID, reject a stored ID that differs, or open registration
 * prefilled with the provider's data. A successful save or sign-in leaves the page with GoBack.
 */
using System;
using System.Windows.Input;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.Core.Social;
using FormsApp.Pages;
using Xamarin.Forms;
namespace FormsApp.ViewModels
{
    /// <summary>
    /// ViewModel of the user access page
    /// Extends AppBaseViewModel
    /// </summary>
    public class AppUserAccessViewModel : AppBaseViewModel
    {
        #region Attributi
        /// <summary>
        /// Set to false as soon as a provider returns a user, before the server lookup. The logout
        /// helpers set it back to true.
        /// </summary>
        protected bool needsLogin;
        protected GoogleUser googleUser;
        protected FacebookUser facebookUser;
        #endregion

        #region Proprietà
        public bool NeedsLogin
        {
            get { return needsLogin; }
            set { SetProperty(ref needsLogin, value); }
        }

        public GoogleUser GoogleUser
        {
            get { return googleUser; }
            set { SetProperty(ref googleUser, value); }
        }

        public FacebookUser FacebookUser
        {
            get { return facebookUser; }
            set { SetProperty(ref facebookUser, value); }
        }

        public ICommand FacebookCommand { get; protected set; }
        public ICommand GoogleCommand { get; protected set; }
        public ICommand LoginCommand { get; protected set; }
        public ICommand RegisterCommand { get; protected set; }
        #endregion

        /// <summary>
        /// Both managers are resolved once, at the end of the constructor, from the platform's
        /// DependencyService registrations.
        /// </summary>
        private IGoogleManager _googleManager;
        private IFacebookManager _facebookManager;

        #region Costruttore
        public AppUserAccessViewModel()
        {
            // Only starts the provider login; the result arrives later through the callback passed
            // here.
            FacebookCommand = new Command(obj =>
            {
                _facebookManager.Login(OnLoginCompleteFacebook);
            });
            GoogleCommand = new Command(obj =>
            {
                _googleManager.Login(OnLoginCompleteGoogle);

            });
            // The login and registration pages are opened with no parameter.
            LoginCommand = new Command(obj =>
            {
                AppSingleton.Instance.NavigationService.Navigate<AppLoginPage>(null);
            });
            RegisterCommand = new Command(obj =>
            {
                AppSingleton.Instance.NavigationService.Navigate<AppUserRegistrationPage>(null);
            });
            _googleManager = DependencyService.Get<IGoogleManager>();
            _facebookManager = DependencyService.Get<IFacebookManager>();
        }
        #endregion

        #region Metodi
        public override void OnActivate()
        {
            base.OnActivate();
        }
        #region Google
        /// <summary>
        /// Signs out from Google and sets NeedsLogin back to true.
        /// </summary>
        private void GoogleLogout()
        {
            _googleManager.Logout();
            NeedsLogin = true;
        }

        /// <summary>
        /// googleUser here shadows the field; the property setter stores it. A null user means the
        /// provider gave no user, and message is then shown unchanged.
        /// </summary>
        async void OnLoginCompleteGoogle(GoogleUser googleUser, string message)
        {
            if (googleUser != null)
            {
                GoogleUser = googleUser;
                NeedsLogin = false;
                try
                {
                    var ur = await UsersExtensions.GetAsync(new Users(appI.apiClient), appI.lc, googleUser.Email);
                    // An account counts as existing only with a non-null, positive ID; otherwise
                    // the new-user branch runs.
                    if (ur != null && ur.ResponseData != null && ur.ResponseData.ID != null && ur.ResponseData.ID > 0)
                    {
                        var u = ur.ResponseData;
                        // An account with no Google ID yet gets this Google user ID, plus the
                        // picture URL when Google sent one, and is saved through Registration. A
                        // false result shows the invalid-login alert.
                        if (string.IsNullOrEmpty(u.GoogleToken))
                        {
                            u.GoogleToken = googleUser.UserID;
                            if (googleUser.Picture != null)
                            {
                                u.UrlAvatar = googleUser.Picture.AbsoluteUri;
                            }
                            if (await AppSingleton.Instance.Registration(u))
                            {
                                AppSingleton.Instance.NavigationService.GoBack();
                            }
                            else
                            {
                                ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                            }
                        }
                        else if (u.GoogleToken.Trim().Equals(googleUser.UserID.Trim()))
                        {
                            //try sign in
                            if (await AppSingleton.Instance.Login(u.Email, u.GoogleToken))
                            {
                                // Reached after the stored Google ID matched this user's ID, both
                                // trimmed, and Login with the email and that stored ID succeeded.
                                AppSingleton.Instance.NavigationService.GoBack();
                            }
                            else
                            {
                                ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                            }
                        }
                        else
                        {
                            // The account's stored Google ID differs from this user's ID, so no
                            // sign-in is tried.
                            ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                        }
                    }
                    else
                    {
                        // Stays empty when Google sent no picture.
                        string avatar = "";
                        if (googleUser.Picture != null)
                        {
                            avatar = googleUser.Picture.AbsoluteUri;
                        }
                        // The new account is only prefilled and handed to the registration page,
                        // not saved here. The Google user ID goes in the sixth and eleventh
                        // constructor arguments, and the avatar goes last.
                        User m = new User(null, googleUser.FirstName, googleUser.LastName, googleUser.Email, null, googleUser.UserID, null, null, null, null, googleUser.UserID, avatar);
                        AppSingleton.Instance.NavigationService.Navigate<AppUserRegistrationPage>(m);
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup, save or login is told to the user instead of ending the app.
                    log.ilog(ex);
                    ShowErrorAlert(ex.Message, "alert.close");
                }
            }
            else
            {
                // The provider gave no user; its message is shown unchanged.
                ShowErrorAlert(message, "alert.close");
            }
        }
        #endregion

        #region Facebook
        /// <summary>
        /// Signs out from Facebook and sets NeedsLogin back to true.
        /// </summary>
        private void FacebookLogout()
        {
            _facebookManager.Logout();
            NeedsLogin = true;
        }

        /// <summary>
        /// Same flow as OnLoginCompleteGoogle, using the Facebook ID and FbToken.
        /// </summary>
        async void OnLoginCompleteFacebook(FacebookUser facebookUser, string message)
        {
            if (facebookUser != null)
            {
                FacebookUser = facebookUser;
                NeedsLogin = false;
                try
                {
                    var ur = await UsersExtensions.GetAsync(new Users(appI.apiClient), appI.lc, facebookUser.Email);
                    if (ur != null && ur.ResponseData != null && ur.ResponseData.ID != null && ur.ResponseData.ID > 0)
                    {
                        var u = ur.ResponseData;
                        if (string.IsNullOrEmpty(u.FbToken))
                        {
                            u.FbToken = facebookUser.Id;
                            // The Facebook picture is copied as is, with no null check, unlike the
                            // Google branch.
                            u.UrlAvatar = facebookUser.Picture;
                            if (await AppSingleton.Instance.Registration(u))
                            {
                                AppSingleton.Instance.NavigationService.GoBack();
                            }
                            else
                            {
                                ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                            }
                        }
                        else if (u.FbToken.Trim().Equals(facebookUser.Id.Trim()))
                        {
                            //try sign in
                            if (await AppSingleton.Instance.Login(u.Email, u.FbToken))
                            {
                                // Reached after the stored Facebook ID matched this user's ID,
                                // both trimmed, and Login with the email and that stored ID
                                // succeeded.
                                AppSingleton.Instance.NavigationService.GoBack();
                            }
                            else
                            {
                                ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                            }
                        }
                        else
                        {
                            // The account's stored Facebook ID differs from this user's ID, so no
                            // sign-in is tried.
                            ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                        }
                    }
                    else
                    {
                        // Unlike the Google branch, the Facebook ID goes in the sixth and tenth
                        // arguments, and the picture is passed as is.
                        User m = new User(null, facebookUser.FirstName, facebookUser.LastName, facebookUser.Email, null, facebookUser.Id, null, null, null, facebookUser.Id, null, facebookUser.Picture);
                        AppSingleton.Instance.NavigationService.Navigate<AppUserRegistrationPage>(m);
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup, save or login is told to the user instead of ending the app.
                    log.ilog(ex);
                    ShowErrorAlert(ex.Message, "alert.close");
                }
            }
            else
            {
                // The provider gave no user; its message is shown unchanged.
                ShowErrorAlert(message, "alert.close");
            }
        }
        #endregion
        #endregion
    }
}
