/*
 * Provides shared behaviour for the app's page view models: a back command, bookmark toggling,
 * translated alert helpers and layout values for full-screen scrolling. Bookmarking depends on
 * MyBestObject: subclasses return the item to bookmark, and both IsBookmark and ToggleBookmark ask
 * it first and do nothing when it returns null. Toggling checks the session, adds or removes the
 * item through the shared AppSingleton, then raises IsBookmark so bindings re-read it. The alert
 * helpers treat their title and button text as translation keys and show the result through
 * UserDialogs.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Acr.UserDialogs;
using FormsApp.Core.Command;
using com.braratro.lorvelor;
using System.Threading.Tasks;
using com.braratro.lorvelor.Models;
using FormsApp.Pages;
using DorviNor;
using System.Net.Http;
using Plugin.Connectivity;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace FormsApp.ViewModels
{
    public class AppBaseViewModel : SKPageViewModel
    {
        #region PUBLIC_PROPERTIES
        /// <summary>
        /// Static, so a value set from anywhere applies to every view model; both Thickness
        /// properties below read it on each get.
        /// </summary>
        public static double TopMargin { get; set; }
        #endregion PUBLIC_PROPERTIES

        #region PUBLIC_VIEW_PROPERTIES

        /// <summary>
        /// When scrollable, a negative top margin pulls content up by TopMargin, and the bottom
        /// padding below adds the same amount back. For example, TopMargin 20 gives a top margin of
        /// -20 and a bottom padding of 20; otherwise both are 0.
        /// </summary>
        public Thickness FullScreenScrollMargin
        {
            get { return new Thickness(0, IsContentScrollable ? -TopMargin : 0, 0, 0); }
        }

        public Thickness FullScreenScrollPadding
        {
            get { return new Thickness(0, 0, 0, IsContentScrollable ? TopMargin : 0); }
        }

        public bool IsContentScrollable
        {
            get { return isContentScrollable; }
            set
            {
            }
        }

        /// <summary>
        /// Recomputed on every read rather than stored, so bindings only see a change when
        /// IsBookmark is raised, as ToggleBookmark does after it finishes.
        /// </summary>
        public bool IsBookmark
        {
            get
            {
                object o = MyBestObject();
                if (o == null)
                    return false;
                return appI.IsMyBest(o);
            }
        }
        #endregion PUBLIC_VIEW_PROPERTIES

        #region PUBLIC_COMMAND_PROPERTIES
        public ICommand BackCommand { get; protected set; }
        public ICommand ToggleBookmarkCommand { get; protected set; }
        #endregion PUBLIC_COMMAND_PROPERTIES

        #region PUBLIC_SERVICES_PROPERTIES
        protected AppSingleton appI = AppSingleton.Instance;
        #endregion PUBLIC_SERVICES_PROPERTIES

        //*********************************************************
        //       VARIABLES
        //*********************************************************
        protected bool isContentScrollable = true;

        public AppBaseViewModel()
        {
            BackCommand = new Command((obj) => { AppSingleton.Instance.NavigationService.GoBack(); });
            ToggleBookmarkCommand = new Command((obj) => { ToggleBookmark(); });
        }

        /// <summary>
        /// Without a valid session the user is sent to the access page and nothing changes.
        /// IsBookmark is read before the await, so the current state decides whether the item is
        /// removed or added.
        /// </summary>
        protected async void ToggleBookmark()
        {
            object o = MyBestObject();
            if (o == null) return;
            if (!appI.IsSessionValid())
            {
                AppSingleton.Instance.NavigationService.Navigate<AppUserAccessPage>();
                return;
            }
            IsBusy = true;
            if (IsBookmark)
                await appI.RemoveMyBest(o);
            else
                await appI.AddMyBest(o);

            NotifyOfPropertyChange("IsBookmark");
            IsBusy = false;

        }

        /// <summary>
        /// The base returns null, which keeps IsBookmark false and makes ToggleBookmark return at
        /// once for any subclass that does not override this.
        /// </summary>
        protected virtual object MyBestObject()
        {
            return null;
        }

        protected Task ShowAlert(string title, string message, string buttonText)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonText);
        }

        /// <summary>
        /// buttonText is a translation key, not display text; the title comes from the "alert.info"
        /// key.
        /// </summary>
        protected Task ShowInfoAlert(string message, string buttonText= "alert.close")
        {
            return ShowAlert(Translate["alert.info"], message, Translate[buttonText]);
        }

        protected Task ShowErrorAlert(string message, string buttonText = "alert.close")
        {
            return ShowAlert(Translate["alert.error"], message, Translate[buttonText]);
        }


    }
}
