/*
 * Holds one User bound to the registration page, with a validity flag for each required field.
 * OnParamReceived may swap in a passed user before editing. OnSave checks the four fields, then
 * awaits AppSingleton.Instance.Registration and goes back only on success. The privacy command
 * loads a document by Global.PrivacyInfoId and opens it on its own page. IsBusy is raised around
 * both awaited calls.
 */
using System;
using System.Windows.Input;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.Pages;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// Registration of a new user (empty, or prefilled by a social sign-in) or update of the signed-in
    /// one. Name, surname, email and password are required.
    /// </summary>
    public class AppUserRegistrationViewModel : AppBaseViewModel
    {
        /// <summary>
        /// Starts as an empty User, so bindings have an object before any parameter arrives. It is
        /// replaced whole through SetProperty, so the page rebinds to the new instance.
        /// </summary>
        protected User userDetail = new User();
        public User UserDetail
        {
            get { return userDetail; }
            set { SetProperty(ref userDetail, value); }
        }

        /// <summary>
        /// The flags start true, so a fresh form shows no field errors until the first save attempt
        /// sets them.
        /// </summary>
        protected bool isFirstNameValid = true;
        public bool IsFirstNameValid
        {
            get { return isFirstNameValid; }
            set { SetProperty(ref isFirstNameValid, value); }
        }

        protected bool isLastNameValid = true;
        public bool IsLastNameValid
        {
            get { return isLastNameValid; }
            set { SetProperty(ref isLastNameValid, value); }
        }

        protected bool isEmailValid = true;
        public bool IsEmailValid
        {
            get { return isEmailValid; }
            set { SetProperty(ref isEmailValid, value); }
        }

        protected bool isPasswordValid = true;
        public bool IsPasswordValid
        {
            get { return isPasswordValid; }
            set { SetProperty(ref isPasswordValid, value); }
        }

        /// <summary>
        /// Computed from the session on every read. Nothing here raises a change for it, so a bound
        /// view sees a new value only when it reads the property again.
        /// </summary>
        public bool IsUserLogged
        {
            get { return appI.IsSessionValid(); }
        }

        public ICommand SaveCommand { get; protected set; }
        public ICommand LogoutCommand { get; protected set; }
        public ICommand PrivacyCommand { get; protected set; }

        public AppUserRegistrationViewModel()
        {
            // OnSave is async void, so executing the command returns before registration finishes.
            SaveCommand = new Command(OnSave);
            LogoutCommand = new Command(obj =>
            {
                // Ends the session first, then leaves the page.
                appI.Logout();
                AppSingleton.Instance.NavigationService.GoBack();
            });
            PrivacyCommand = new Command(async obj =>
            {
                IsBusy = true;
                try
                {
                    DocResponse response = await new Doc(appI.apiClient).GetAsync(appI.lc, Global.PrivacyInfoId);
                    // A failure reported through ErrorMessage is turned into an exception, so it
                    // reaches the same log-and-alert path as a thrown one.
                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                        throw new Exception(response.ErrorMessage);
                    AppSingleton.Instance.NavigationService.Navigate<AppBomDocumentPage>(new AppNavigatorForm() { Document = response.ResponseData });
                }
                catch (Exception ex)
                {
                    log.ilog(ex);
                    ShowErrorAlert(ex.Message);
                }
                // Placed after the try/catch, so IsBusy is cleared on both success and failure.
                IsBusy = false;
            });
        }

        public override void OnParamReceived(object obj)
        {
            // Any other parameter type is ignored, and UserDetail keeps its current value (the
            // empty User for a new registration).
            if (obj is User)
            {
                // A copy: fields edited and not saved leave the signed-in user as it was.
                UserDetail = JsonConvert.DeserializeObject<User>(JsonConvert.SerializeObject(obj));
            }
        }

        public async void OnSave()
        {
            // All four flags are set before the check, so every invalid field shows at once.
            // Password uses IsNullOrEmpty, so spaces alone pass for it but not for the other
            // fields. Example: FirstName " " and Password " " give IsFirstNameValid false and
            // IsPasswordValid true.
            IsFirstNameValid = !string.IsNullOrWhiteSpace(UserDetail.FirstName);
            IsLastNameValid = !string.IsNullOrWhiteSpace(UserDetail.LastName);
            IsEmailValid = !string.IsNullOrWhiteSpace(UserDetail.Email);
            IsPasswordValid = !string.IsNullOrEmpty(UserDetail.Password);
            if (!IsFirstNameValid || !IsLastNameValid || !IsEmailValid || !IsPasswordValid)
                return;

            // Returning early on invalid input never sets IsBusy, so no busy state is left to
            // clear.
            IsBusy = true;
            try
            {
                if (await AppSingleton.Instance.Registration(UserDetail))
                {
                    AppSingleton.Instance.NavigationService.GoBack();
                }
                else
                {
                    // A false result only shows the translated Login_invalid alert and stays on
                    // the page. Only a thrown exception is logged.
                    ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                }
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                ShowErrorAlert(ex.Message, "alert.close");
            }
            IsBusy = false;
        }
    }
}
