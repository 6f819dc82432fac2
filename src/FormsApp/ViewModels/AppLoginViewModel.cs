/*
 * Holds the login form state and submits it. The constructor pre-fills Email and Password from the
 * username and password stored on appI. SubmitCommand runs OnSubmit, which passes the two fields
 * to AppSingleton's Login. On success it navigates back; on a false result or an exception it
 * shows an error alert. IsBusy stays true while the attempt runs.
 */
using FormsApp.Pages;
using com.braratro.lorvelor;
using System.Windows.Input;
using TaltaDex;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    public class AppLoginViewModel : AppBaseViewModel
    {
        string email;
        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.SetProperty(ref this.email, value);
            }
        }

        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.SetProperty(ref this.password, value);
            }
        }

        protected bool needsLogin;
        public ICommand SubmitCommand { get; protected set; }
        public AppLoginViewModel()
        {
            this.SubmitCommand = new Command(this.OnSubmit);

            // Assigned through the properties rather than the fields, so a bound view also
            // receives the pre-filled values.
            Email = appI.username;
            Password = appI.password;
        }

        /// <summary>
        /// async void, so the command cannot await it; every failure has to be handled inside,
        /// which the catch does.
        /// </summary>
        public async void OnSubmit()
        {
            IsBusy= true;
            try
            {
                if (await AppSingleton.Instance.Login(email, password))
                {
                    AppSingleton.Instance.NavigationService.GoBack();
                }
                else
                {
                    ShowErrorAlert(Translate["Login_invalid"], "alert.close");
                }
            }
            catch (System.Exception ex)
            {
                // The exception text itself becomes the alert message, so server or network
                // messages reach the user unchanged.
                log.ilog(ex);
                ShowErrorAlert(ex.Message,"alert.close");
            }
            // Reached after success, after a rejected login and after a caught exception, so the
            // busy state is always cleared.
            this.IsBusy = false;
        }

        public bool NeedsLogin
        {
            get { return needsLogin; }
            set
            {
                SetProperty(ref needsLogin, value);
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            UpdateMainInfos();
        }

        protected async void UpdateMainInfos()
        {
            IsBusy = true;
            IsBusy = false;
        }
    }
}
