/*
 * Carries navigation parameters between view models. A caller fills only the properties the target
 * page reads, and the receiving view model's OnParamReceived picks them out. Unset properties stay
 * null, false or the enum's zero value.
 */
using System.Collections.Generic;
using com.braratro.lorvelor.Models;
using FormsApp.ViewModels;

namespace FormsApp.Core.Command
{
    /// <summary>
    /// Parameter handed to the pages on navigation: the roadmap with its routes and POIs for the
    /// maps, or the search mode, region, roadmap list, document and menu items for the lists.
    /// </summary>
    public class AppNavigatorForm
    {
        public Roadmap RoadmapDetail { get; set; }
        public bool ShowRoutes { get; set; }
        public IList<Route> Routes { get; set; }
        public bool ShowPois { get; set; }
        public IList<POI> Pois { get; set; }
        public IList<Route> AllRoutes { get; set; }
        public List<User> UserList { get; set; }
        public IList<Roadmap> Roadmaps { get; set; }
        public BomDoc Document { get; set; }
        public Category Region { get; set; }
        /// <summary>
        /// Defaults to the enum's zero value when only another constructor or an initializer is
        /// used.
        /// </summary>
        public AppRoadmapViewModel.RoadmapSearchBy SearchBy { get; set; }
        public List<AppMenuCellViewModel> MenuItems { get; set; }

        /// <summary>
        /// Used with object initializers, as in new AppNavigatorForm() { Roadmaps = ... }, where
        /// every other property keeps its default.
        /// </summary>
        public AppNavigatorForm()
        {
        }

        /// <summary>
        /// Sets only SearchBy; every other property stays at its default.
        /// </summary>
        public AppNavigatorForm(AppRoadmapViewModel.RoadmapSearchBy searchBy)
        {
            SearchBy = searchBy;
        }

        /// <summary>
        /// Map form. AppPoiDetailViewModel calls it with a null roadmap, routes hidden, and POIs
        /// shown from a one-item list. MenuItems and SearchBy are never set here.
        /// </summary>
        public AppNavigatorForm(Roadmap roadmapDetail, bool showRoutes, IList<Route> routes, bool showPois, IList<POI> pois,
                                IList<Route> allRoutes = null, List<User> userList = null, IList<Roadmap> roadmaps = null,
                                BomDoc document = null, Category region = null)
        {
            RoadmapDetail = roadmapDetail;
            ShowRoutes = showRoutes;
            Routes = routes;
            ShowPois = showPois;
            Pois = pois;
            AllRoutes = allRoutes;
            UserList = userList;
            Roadmaps = roadmaps;
            Document = document;
            Region = region;
        }
    }
}
