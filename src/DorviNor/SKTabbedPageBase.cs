/*
 * Tabbed page base that forwards back presses and appearing and disappearing to the current tab's
 * SKPageViewModel. It exposes the navigation-bar settings as instance properties and logs when
 * disposed.
 */
using System;
using TaltaDex;
using Xamarin.Forms;

namespace DorviNor
{
	public class SKTabbedPageBase : TabbedPage, IDisposable
	{
		protected SKLog log;

		public SKTabbedPageBase ()
		{
			log = new SKLog (this);
		}

		public int NavigationTag{ get; set; }

		public bool IsRootNavigationPage{ get; set; }

		/// <summary>
		/// Wraps the NavigationPage attached property so it can be set on the page directly.
		/// </summary>
		public bool HasBackButton {
			get {
				return NavigationPage.GetHasBackButton (this);
			}
			set {
				NavigationPage.SetHasBackButton (this, value);
			}
		}

		public bool HasNavigationBar {
			get {
				return NavigationPage.GetHasNavigationBar (this);
			}
			set {
				NavigationPage.SetHasNavigationBar (this, value);
			}
		}

		/// <summary>
		/// When a view model exists it handles back and the press is consumed; other pages fall
		/// back to the default handling. CurrentPage must be non-null.
		/// </summary>
		protected override bool OnBackButtonPressed ()
		{
			if (CurrentPage.BindingContext is SKPageViewModel) {
				((SKPageViewModel)CurrentPage.BindingContext).NavigateBack ();
				return true;
			}

			return base.OnBackButtonPressed ();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			if (CurrentPage.BindingContext is SKPageViewModel) {
				((SKPageViewModel)CurrentPage.BindingContext).OnAppearing ();
			}
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			if (CurrentPage.BindingContext is SKPageViewModel) {
				((SKPageViewModel)CurrentPage.BindingContext).OnDisappearing ();
			}
		}

		public virtual void Dispose ()
		{
			log.idebug ("DISPOSING: " + this.ToString ());
		}

	}
}
