using System.Collections.Generic;
using System.Windows.Input;
using FormsApp.Core.Command;
using FormsApp.Pages;
using com.braratro.lorvelor.Models;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// The user's bookmarks: roadmaps on foot and by bike open in the roadmap list, points of
    /// interest and news in their detail pages. Refreshed each time the page is shown.
    /// </summary>
    public class AppMyBestViewModel : AppBaseViewModel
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

        public MyBest MyBest
        {
            get { return appI.MyBestDatas; }
        }

        /// <summary>
        /// Points of interest first, then news, in one list.
        /// </summary>
        public IList<object> Items
        {
            get
            {
                List<object> items = new List<object>();
                if (MyBest?.POI != null)
                    items.AddRange(MyBest.POI);
                if (MyBest?.News != null)
                    items.AddRange(MyBest.News);
                return items;
            }
        }

        public object SelectedItem
        {
            get { return null; }
            set
            {
                if (value is POI)
                    AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(value);
                if (value is News)
                    AppSingleton.Instance.NavigationService.Navigate<AppNewsDetailPage>(value);
                NotifyOfPropertyChange("SelectedItem");
            }
        }

        public ICommand RoadmapsCommand { get; protected set; }

        public AppMyBestViewModel()
        {
            RoadmapsCommand = new Command(obj =>
            {
                if (obj is IList<Roadmap>)
                    AppSingleton.Instance.NavigationService.Navigate<AppRoadmapPage>(new AppNavigatorForm() { Roadmaps = (IList<Roadmap>)obj });
            });
        }

        public override void OnParamReceived(object obj)
        {
            if (obj is AppNavigatorForm)
            {
                Document = ((AppNavigatorForm)obj).Document;
                MenuItems = ((AppNavigatorForm)obj).MenuItems;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // A bookmark may have been removed on a detail page in the meantime.
            NotifyOfPropertyChange("MyBest");
            NotifyOfPropertyChange("Items");
        }
    }
}
