/*
 * A base content page that the navigation service tags and flags (NavigationTag,
 * IsRootNavigationPage, IsModalPage). It takes its pending navigation parameter whenever its
 * binding context changes, and passes appearing, disappearing and the back button on to an
 * SKPageViewModel context.
 */
using System;
using Xamarin.Forms;
using TaltaDex;

namespace DorviNor
{
    public class SKContentPageBase : ContentPage, IDisposable
    {
        protected SKLog log;
        public int NavigationTag { get; set; }
        public bool IsRootNavigationPage { get; set; }
        public bool IsModalPage { get; set; }
        public SKContentPageBase():base()
        {
            log = new SKLog(this);
        }

        protected override void OnBindingContextChanged()
        {
            // get parameters
            object param = FormsNavigationParams.GetParameter(this.GetType());

            // GetParameter removes the entry, so only the first binding-context change after a
            // Navigate sees the parameter; later changes pass null, which the base OnParamReceived
            // ignores.
            this.OnParamReceived(param);
            base.OnBindingContextChanged();
        }

        public virtual void OnParamReceived(object obj) {
            // Subclasses may override this; the base passes non-null parameters on only to an
            // SKViewModelBase context.
            if (obj != null && this.BindingContext is SKViewModelBase)
                ((SKViewModelBase)this.BindingContext).OnParamReceived(obj);
        }

        public bool HasBackButton { 
            get
            {
                return NavigationPage.GetHasBackButton(this);
            }
            set
            {
                NavigationPage.SetHasBackButton(this, value);
            }
        }

        public bool HasNavigationBar {
            get
            {
                return NavigationPage.GetHasNavigationBar(this);
            }
            set
            {
                NavigationPage.SetHasNavigationBar(this, value);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the platform does not pop; the view
            // model's NavigateBack decides what happens.
            if (this.BindingContext is SKPageViewModel)
            {
                ((SKPageViewModel)this.BindingContext).NavigateBack();
                return true;
            }
            return base.OnBackButtonPressed();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (this.BindingContext is SKPageViewModel)
            {
                ((SKPageViewModel)this.BindingContext).OnAppearing();
            }
        }

       protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (this.BindingContext is SKPageViewModel)
            {
                ((SKPageViewModel)this.BindingContext).OnDisappearing();
            }
        }

        /// <summary>
        /// Only logs; nothing is released.
        /// </summary>
        public virtual void Dispose()
        {
            this.log.idebug("DISPOSING: " + this.ToString());
        }
    }
}
