/*
 * Base page that hides the navigation bar, scrolls its content up by the shared top margin each
 * time it appears, and sizes list views to fit their rows. The appearing step looks only at
 * MainLayout's direct children and does nothing while MainLayout is null.
 * AutosizingListView_PropertyChanged is meant to be attached to a ListView's PropertyChanged
 * event, and it calls ResizeListView whenever ItemsSource changes.
 */
using FormsApp.ViewModels;
using DorviNor;
using System;
using System.Collections;
using System.ComponentModel;
using Xamarin.Forms;

namespace FormsApp
{
    public class AppContentPageBase : SKContentPageBase
    {
        protected Layout MainLayout;

        public AppContentPageBase() : base()
        {
            HasNavigationBar = false;
        }

        #region Show/Hide Toolbars
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (MainLayout != null)
            {
                foreach (var element in MainLayout.Children)
                {
                    if (element is ScrollView)
                    {
                        (element as ScrollView).ScrollToAsync(0, -AppBaseViewModel.TopMargin, false);
                        // Only the first ScrollView found is scrolled. ScrollToAsync is not
                        // awaited, so OnAppearing returns before the scroll finishes.
                        return;
                    }
                }
            }
        }
        #endregion

        #region ListViews Autosize

        public void Handle_ScrollLayoutChanged(object sender, EventArgs e)
        {
        }

        public void AutosizingListView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ListView TheListView = sender as ListView;
            if (TheListView != null)
            {
                if (e.PropertyName.Equals(nameof(TheListView.ItemsSource), StringComparison.Ordinal))
                {
                    ResizeListView(TheListView);
                }
            }
        }

        protected void ResizeListView(ListView lv)
        {
            // An ItemsSource that is not an ICollection has no Count to use, so the height is left
            // as it is.
            ICollection list = lv.ItemsSource as ICollection;
            if (list != null)
            {
                if (lv.HasUnevenRows)
                {
                    // Rows of varying height cannot be summed from RowHeight, so a fixed request
                    // of 1000 is used instead.
                    lv.HeightRequest = 1000;
                    return;
                }

                int count = list.Count;
                // For example, a RowHeight of 44 with 5 items gives a request of 220.
                var targetHeight = lv.RowHeight * count;
                if (targetHeight != lv.HeightRequest)
                {
                    lv.HeightRequest = targetHeight;
                }
            }
        }
        #endregion
    }
}
