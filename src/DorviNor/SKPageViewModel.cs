/*
 * Page view model base: the navigation service calls OnActivate and OnDeactivate, and the page
 * calls OnAppearing, OnDisappearing and NavigateBack. Messages queued in MessageStack are shown as
 * alerts the next time the page appears, and alerts go through a dialog service with translated
 * title and button text.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using TaltaDex;

namespace DorviNor
{
    /// <summary>
    /// A queued message and its level, shown later by OnAppearing.
    /// </summary>
    public class SKPageViewModelMessage
    {
        public SKLOGLEVEL Level { get; set; }
        public string Message { get; set; }

    }
    public class SKPageViewModel : SKViewModelBase
    {
        protected List<SKPageViewModelMessage> MessageStack { get; set; } = new List<SKPageViewModelMessage>();

        protected TaltaDex.TaltaDex.interfaces.ISKDialogService DialogService = new SKDialogService();
        public bool IsVisible { get; protected set; }

        public SKPageViewModel() {
        }

        /// <summary>
        /// True makes DoPushPage put the page on the main stack rather than a detail stack.
        /// </summary>
        public virtual bool NeedsTobePresentedOnMainNavigation()
        {
            return false;
        }

        public virtual void OnAppearing()
        {
            IsVisible = true;
            if (MessageStack != null)
            {
                foreach (SKPageViewModelMessage msg in MessageStack)
                {
                    // Info and debug become info alerts, and warning and error become error
                    // alerts; other levels are dropped. The alert tasks are not awaited, so all
                    // start in one pass and the list is then cleared.
                    switch (msg.Level)
                    {
                        case SKLOGLEVEL.SKLOGLEVEL_INFO:
                            {
                                this.ShowInfoAlert(msg.Message);
                            }
                            break;
                        case SKLOGLEVEL.SKLOGLEVEL_DEBUG:
                            {
                                this.ShowInfoAlert(msg.Message);
                            }
                            break;
                        case SKLOGLEVEL.SKLOGLEVEL_WARNING:
                            {
                                this.ShowErrorAlert(msg.Message);
                            }
                            break;
                        case SKLOGLEVEL.SKLOGLEVEL_ERROR:
                            {
                                this.ShowErrorAlert(msg.Message);
                            }
                            break;
                    }

                }
                MessageStack.Clear();
            }
        }

        public virtual void OnDisappearing()
        {
            IsVisible = false;
        }
        public virtual void OnActivate() {
            // Translations are checked on each activation and raise a change only when the
            // language switched since the last check.
            this.UpdateTranslations();
        }

        public virtual void OnDeactivate(bool close) { }

        /// <summary>
        /// Returning false makes CanGoBack false, which blocks GoBack in the navigation service.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }
        public virtual void NavigateBack() { }


        /// <summary>
        /// Shown through DialogService; subclasses may override it.
        /// </summary>
        protected virtual Task ShowAlert(string title, string message, string buttonText)
        {
            return DialogService.ShowDialog(title, message, buttonText);
        }

        protected Task ShowInfoAlert(string message, string buttonText = "alert.close")
        {
            // The title and button are translation keys; the message is shown as given.
            string title = this.Translate["alert.info"];
            return ShowAlert(title, message, this.Translate[buttonText]);

        }
        protected Task ShowErrorAlert(string message, string buttonText = "alert.close")
        {
            string title = this.Translate["alert.error"];
            return ShowAlert(title, message, this.Translate[buttonText]);
        }
    }

}
