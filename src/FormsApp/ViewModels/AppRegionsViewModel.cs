/*
 * Lists the subcategories of the app's region category. A tap opens the roadmap list with a form
 * carrying only that region. Document and MenuItems come from the navigation form.
 */
using System.Collections.Generic;
using FormsApp.Core.Command;
using FormsApp.Pages;
using com.braratro.lorvelor.Models;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// The regions of the region category; a tap opens the roadmaps of that region.
    /// </summary>
    public class AppRegionsViewModel : AppBaseViewModel
    {
        protected BomDoc document;
        public BomDoc Document
        {
            get { return document; }
            set { SetProperty(ref document, value); }
        }

        protected List<AppMenuCellViewModel> menuItems;
        public List<AppMenuCellViewModel> MenuItems
        {
            get { return menuItems; }
            set { SetProperty(ref menuItems, value); }
        }

        public IList<Category> Regions
        {
            // Read from shared app state on each get, and null when no region category is loaded.
            // Nothing here raises a change notice for it.
            get { return appI.CategoryRegion?.Categories; }
        }

        public Category SelectedRegion
        {
            // Always reads null, so the list keeps no selection and the same region can be picked
            // again; the notice after navigating makes bindings read that null.
            get { return null; }
            set
            {
                if (value != null)
                {
                    AppSingleton.Instance.NavigationService.Navigate<AppRoadmapPage>(new AppNavigatorForm() { Region = value });
                    NotifyOfPropertyChange("SelectedRegion");
                }
            }
        }

        public override void OnParamReceived(object obj)
        {
            // Any other parameter type is ignored; a form without MenuItems sets MenuItems to
            // null.
            if (obj is AppNavigatorForm)
            {
                Document = ((AppNavigatorForm)obj).Document;
                MenuItems = ((AppNavigatorForm)obj).MenuItems;
            }
        }
    }
}
