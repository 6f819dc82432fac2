/*
 * Drives a roadmap detail screen. OnParamReceived hands the roadmap to init, which shows its
 * description at once and then loads the refreshed roadmap, its routes, POIs and news one after
 * another. Each load falls back to a cached response on failure; if no usable response exists,
 * init shows an alert and stops. Init also builds MapForm, but only after every step has loaded.
 * DetailView picks the content: the route, see and events tabs fill DataSource, the eat and sleep
 * tabs and the undefined view load HTML into ContentWebViewSource, and HeaderMessage changes with
 * each. TabSelectedIndex maps tab positions onto views through OrderedViews, and
 * SelectedDetailItem opens the detail page of a tapped item.
 */
using System;
using System.Windows.Input;
using System.Collections;
using System.Collections.Generic;
using FormsApp.Core.Command;
using com.braratro.lorvelor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using com.braratro.lorvelor;
using FormsApp.Pages;
using System.Linq;

namespace FormsApp.ViewModels
{
    public class AppRoadmapDetailViewModel : AppBaseViewModel
    {

        /// <summary>
        /// Parameters that are not a Roadmap are ignored, and init never runs for them.
        /// </summary>
        public override void OnParamReceived(object obj)
        {
            if (obj is Roadmap)
            {
                init((Roadmap)obj);
            }
        }

        protected FormsApp.Core.Command.AppNavigatorForm mapForm;
        /// <summary>
        /// Null until init has loaded all four data sets.
        /// </summary>
        public FormsApp.Core.Command.AppNavigatorForm MapForm
        {
            get { return mapForm; }
            set { SetProperty (ref mapForm, value ); }
        }

        /// <summary>
        /// Each list stays null until its init step succeeds and is never reset afterwards.
        /// </summary>
        public IList<Route> Routes { get; protected set;}
        public IList<POI> Pois { get; protected set;}
        public IList<News> NewsList { get; protected set;}

        protected Roadmap roadmapDetail;
        public Roadmap RoadmapDetail
        {
            get { return roadmapDetail; }
            set
            {
                SetProperty(ref roadmapDetail, value);
                // Subtitle and IsBookmark both derive from the roadmap, so they are notified
                // together with it.
                NotifyOfPropertyChange("Subtitle");
                NotifyOfPropertyChange("IsBookmark");
            }
        }

        protected override object MyBestObject()
        {
            return RoadmapDetail;
        }

        public string Subtitle
        {
            get
            {
                // The direct cast needs Features to be a List<Feature> at runtime; any other IList
                // implementation throws InvalidCastException.
                Feature startF = FeaturesListToValueConverter.GetFeatureWithKey((List<Feature>)RoadmapDetail.Features, "start");
                Feature stopF = FeaturesListToValueConverter.GetFeatureWithKey((List<Feature>)RoadmapDetail.Features, "stop");

                if (startF != null)
                {
                    if (stopF != null)
                    {
                        // e.g. start "Rome" and stop "Florence" give the translated "from" text,
                        // Rome, the translated "to" text, Florence. A stop without a start gives
                        // an empty string.
                        return this.Translate["from"] + " " + startF.ValueLoc + " " + this.Translate["to"] + " " + stopF.ValueLoc;
                    }
                    else
                    {
                        return startF.ValueLoc;
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        protected int usersCount = 3;
        public int UsersCount
        {
            get { return usersCount; }
            set { SetProperty(ref usersCount, value); }
        }

        public enum RoadmapSelectedView
        {
            /// <summary>
            /// UNDEFINED is the description view; it is not in OrderedViews, so its tab index is
            /// -1.
            /// </summary>
            UNDEFINED,
            ROUTE,
            SEE,
            EAT,
            SLEEP,
            EVENTS
        }
        /// <summary>
        /// Array position is the tab index: ROUTE 0, SEE 1, EAT 2, SLEEP 3, EVENTS 4.
        /// </summary>
        protected RoadmapSelectedView[] OrderedViews = {
            RoadmapSelectedView.ROUTE,
            RoadmapSelectedView.SEE,
            RoadmapSelectedView.EAT,
            RoadmapSelectedView.SLEEP,
            RoadmapSelectedView.EVENTS
        };
        protected RoadmapSelectedView detailView;
        public RoadmapSelectedView DetailView
        {
            get { return detailView; }
            protected set
            {
                // The content is switched before SetProperty stores the new view, so the data is
                // already in place when DetailView changes.
                switch(value)
                {
                    case RoadmapSelectedView.ROUTE:
                        IsDatasourceContentVariable = false;
                        // Routes stays null until init has loaded it, so selecting this tab
                        // earlier leaves DataSource null and the header counts no routes.
                        DataSource = (ICollection)Routes;
                        HeaderMessage = string.Format("{0} {1}", DataSource?.Count ?? 0, Translate["routes"]);
                        break;

                    case RoadmapSelectedView.SEE:
                        IsDatasourceContentVariable = false;
                        // The cast needs the runtime list to implement the non-generic
                        // ICollection, which List<T> does; null passes through as null.
                        DataSource = (ICollection)Pois;
                        HeaderMessage = Translate["toSee"];
                        break;

                    case RoadmapSelectedView.EAT:
                        // The eat and sleep tabs leave DataSource as the last list tab set it, and
                        // HasListDetail becomes false. Both read the roadmapDetail field, which is
                        // null before any roadmap arrives.
                        LoadHtmlContent(roadmapDetail.WhereEat);
                        HeaderMessage = Translate["whereEat"];
                        break;

                    case RoadmapSelectedView.SLEEP:
                        LoadHtmlContent(roadmapDetail.WhereSleep);
                        HeaderMessage = Translate["whereSleep"];
                        break;

                    case RoadmapSelectedView.EVENTS:
                        IsDatasourceContentVariable = false;
                        DataSource = (ICollection)NewsList;
                        HeaderMessage = Translate["events"];
                        break;

                    default:
                        // Also covers UNDEFINED, which reloads the description and how-to-arrive
                        // HTML.
                        HeaderMessage = Translate["roadmap"];
                        LoadInitialContent();
                        break;
                }
                SetProperty(ref detailView, value);
                // TabSelectedIndex and HasListDetail are computed from detailView, so they are
                // notified after it is stored.
                NotifyOfPropertyChange("TabSelectedIndex");
                NotifyOfPropertyChange("HasListDetail");
            }
        }

        protected ICollection dataSource;
        public ICollection DataSource
        {
            get { return dataSource; }
            set
            {
                SetProperty(ref dataSource, value);
            }
        }

        protected bool isDatasourceContentVariable = false;
        public bool IsDatasourceContentVariable
        {
            get { return isDatasourceContentVariable; }
            set
            {
                SetProperty(ref isDatasourceContentVariable, value);
            }
        }

        protected WebViewSource contentWebViewSource = new HtmlWebViewSource();
        public WebViewSource ContentWebViewSource
        {
            get { return contentWebViewSource; }
            set
            {
                SetProperty(ref contentWebViewSource, value);
            }
        }

        protected bool isMapHidden = true;
        public bool IsMapHidden
        {
            get { return isMapHidden; }
            set
            {
                SetProperty(ref isMapHidden, value);
            }
        }

        public int TabSelectedIndex
        {
            // Uses the IndexOf extension from Xamarin.Forms.Internals; it gives -1 when the view
            // is UNDEFINED.
            get { return OrderedViews.IndexOf(DetailView); }
            set
            {
                // e.g. on tab 1 (SEE), setting 2 selects EAT; setting 1 again, 7 or -1 falls back
                // to UNDEFINED, so choosing the active tab again switches back to the description.
                if (value >= 0 && value < OrderedViews.Length && value != TabSelectedIndex)
                {
                    DetailView = OrderedViews[value];
                }
                else
                {
                    DetailView = RoadmapSelectedView.UNDEFINED;
                }
            }
        }

        protected string headerMessage = "";
        public string HeaderMessage
        {
            get { return headerMessage; }
            set
            {
                SetProperty(ref headerMessage, value);
            }
        }

        protected List<string> headerImages;
        public List<string> HeaderImages
        {
            get { return headerImages; }
            set
            {
                SetProperty(ref headerImages, value);
            }
        }

        public bool HasListDetail
        {
            // True for the list views ROUTE, SEE and EVENTS; EAT, SLEEP and UNDEFINED show HTML.
            get { return detailView== RoadmapSelectedView.ROUTE || detailView == RoadmapSelectedView.SEE || detailView == RoadmapSelectedView.EVENTS; }
        }

        public object SelectedDetailItem
        {
            // The getter always returns null and the setter notifies first, so a bound list reads
            // back no selection after every tap.
            get { return null; }
            set
            {
                NotifyOfPropertyChange("SelectedDetailItem");
                if (value != null)
                {
                    // Without a valid session, the user goes to the access page instead of the
                    // detail page.
                    if (!appI.IsSessionValid())
                    {
                        AppSingleton.Instance.NavigationService.Navigate<AppUserAccessPage>(null);
                        return;
                    }

                    if (value is Route)
                    {
                        List<Route> tmpList = new List<Route>();
                        tmpList.Add((Route)value);
                        // The form's route list holds only the tapped route, while all POIs and
                        // routes are passed as separate arguments.
                        AppNavigatorForm f = new AppNavigatorForm(roadmapDetail, true, tmpList, false, Pois, Routes, null, null, null, null);
                        AppSingleton.Instance.NavigationService.Navigate<AppRouteDetailPage>(f);
                    }
                    if (value is POI)
                    {
                        AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(value);
                    }

                    if (value is News)
                    {
                        AppSingleton.Instance.NavigationService.Navigate<AppNewsDetailPage>(value);
                    }
                }
            }
        }


        public ICommand ToggleCommand { get; protected set; }
        public ICommand TabSelectCommand { get; protected set; }
        public ICommand ToRouteCommand { get; protected set; }
        public ICommand ToSeeCommand { get; protected set; }
        public ICommand ToEatCommand { get; protected set; }
        public ICommand ToSleepCommand { get; protected set; }

        public AppRoadmapDetailViewModel()
        {
            ToggleCommand = new Command((obj) =>
            {
                IsMapHidden = !IsMapHidden;
            });

            TabSelectCommand = new Command((obj) =>
            {
                // The parameter must be a string, e.g. "3" selects SLEEP; a boxed int fails the
                // as-cast, and unparsable text is ignored.
                if (int.TryParse(obj as string, out int res))
                {
                    TabSelectedIndex = res;
                }
            });

            ToRouteCommand = new Command((obj) =>
            {
                DetailView = RoadmapSelectedView.ROUTE;
            });
            ToSeeCommand = new Command((obj) =>
            {
                DetailView = RoadmapSelectedView.SEE;
            });

            ToEatCommand = new Command((obj) =>
            {
                DetailView = RoadmapSelectedView.EAT;
            });

            ToSleepCommand = new Command((obj) =>
            {
                DetailView = RoadmapSelectedView.SLEEP;
            });
            // Set on the field, so no change notification is raised during construction.
            headerMessage = Translate["roadmap"];
        }

        protected void LoadInitialContent()
        {
            // Concatenation treats a null Description or HowArrive as empty, so the centred "how
            // to arrive" heading still renders.
            this.LoadHtmlContent(RoadmapDetail.Description + "<br/>" +
                "<div style=\"position: relative;height: 20px;\">" +
                    "<hr style=\"position: absolute; width:100%;\">" +
                    "<div style=\"position: absolute; width:400px; left:50%; background-color:white; text-align:center; margin-left:-200px; font-family=Oswald; font-size:23pt; font-weight:bold;transform: scale(1, 1.5);letter-spacing: -2px;\">" + Translate["howArrive"] + "</div>" +
                "</div><br/>" +
                RoadmapDetail.HowArrive);
        }

        /// <summary>
        /// Each of the four steps follows one pattern. It calls the API and treats a non-empty
        /// ErrorMessage as a failure. On success it saves the response to the cache, keyed by
        /// operation type, lc and roadmap ID. On failure it logs, reads the cache, or else creates
        /// a response that carries the message.
        /// </summary>
        protected async void init(Roadmap RoadmapDetail)
        {
            // The parameter shadows the property: this.RoadmapDetail is the property, while the
            // bare RoadmapDetail in the later calls is the roadmap that was passed in.
            this.RoadmapDetail = RoadmapDetail;
            LoadInitialContent();

            //GetAsync
            RoadmapResponse tmpRRes;
            try
            {
                tmpRRes = await RoadmapOperationsExtensions.GetAsync(new RoadmapOperations(appI.apiClient), appI.lc, RoadmapDetail.ID.Value, null);
                if (!string.IsNullOrEmpty(tmpRRes.ErrorMessage))
                    throw new Exception(tmpRRes.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(tmpRRes, typeof(RoadmapOperations), appI.lc, RoadmapDetail.ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                //load cached result
                tmpRRes = AppSingleton.Instance.GetCachedApiResponse<RoadmapResponse>(typeof(RoadmapOperations), appI.lc, RoadmapDetail.ID.Value);
                if (tmpRRes == null)
                    tmpRRes = new RoadmapResponse() { ErrorMessage = ex.Message };
            }

            if (tmpRRes!=null && string.IsNullOrEmpty(tmpRRes.ErrorMessage))
            {
                this.RoadmapDetail = tmpRRes.ResponseData;
            }
            else
            {
                // Returning here stops all later steps, so Routes, Pois, NewsList and MapForm keep
                // their earlier values.
                ShowErrorAlert(tmpRRes.ErrorMessage, "alert.close");
                return;
            }

            List<string> tmpHImg = new List<string>();

            // The gallery wins when it is non-empty; the main image is used only without one. With
            // neither, the header gets an empty list.
            if (this.RoadmapDetail.Gallery != null && this.RoadmapDetail.Gallery.Count > 0)
            {
                tmpHImg.AddRange(this.RoadmapDetail.Gallery);
            }
            else if (!string.IsNullOrEmpty(this.RoadmapDetail.MainImage))
            {
                tmpHImg.Add(this.RoadmapDetail.MainImage);
            }

            HeaderImages = tmpHImg;

            //SearchByRoadMap
            RouteListResponse lRes;
            try
            {
                lRes = await RouteOperationsExtensions.GetByRoadMapAsync(new RouteOperations(appI.apiClient), appI.lc, RoadmapDetail.ID.Value, appI.TokenString);
                if (!string.IsNullOrEmpty(lRes.ErrorMessage))
                    throw new Exception(lRes.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(lRes, typeof(RouteOperations), appI.lc, RoadmapDetail.ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                //load cached result
                lRes = AppSingleton.Instance.GetCachedApiResponse<RouteListResponse>(typeof(RouteOperations), appI.lc, RoadmapDetail.ID.Value);
                if (lRes == null)
                    lRes = new RouteListResponse() { ErrorMessage = ex.Message };
            }

            if (lRes!=null && string.IsNullOrEmpty(lRes.ErrorMessage))
            {
                Routes = lRes.ResponseData;
                if (Routes != null && Routes.Count > 0)
                {
                    // e.g. three routes get Position 0, 1 and 2, and only the third is marked
                    // IsLast.
                    int i = 0;
                    foreach (Route r in Routes)
                    {
                        r.Position = i++;
                    }
                    Routes.Last().IsLast = true;
                }
            }
            else
            {
                ShowErrorAlert(lRes.ErrorMessage, "alert.close");
                return;
            }

            //SearchByRoadMap
            PoiListResponse poiRes;
            try
            {
                poiRes = await PoiExtensions.GetByRoadmapAsync(new Poi(appI.apiClient), appI.lc, RoadmapDetail.ID.Value, appI.TokenString);
                if (!string.IsNullOrEmpty(poiRes.ErrorMessage))
                    throw new Exception(poiRes.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(poiRes, typeof(Poi), appI.lc, RoadmapDetail.ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                //load cached result
                poiRes = AppSingleton.Instance.GetCachedApiResponse<PoiListResponse>(typeof(Poi), appI.lc, RoadmapDetail.ID.Value);
                if (poiRes == null)
                    poiRes = new PoiListResponse() { ErrorMessage = ex.Message };
            }

            if (poiRes!=null && string.IsNullOrEmpty(poiRes.ErrorMessage))
            {
                Pois = poiRes.ResponseData;
            }
            else
            {
                ShowErrorAlert(poiRes.ErrorMessage, "alert.close");
                return;
            }

            //SearchByRoadMap
            NewsListResponse newsRes;
            try
            {
                newsRes = await NewsOperationsExtensions.GetByRoadMapAsync(new NewsOperations(appI.apiClient), appI.lc, RoadmapDetail.ID.Value);
                if (!string.IsNullOrEmpty(newsRes.ErrorMessage))
                    throw new Exception(newsRes.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(newsRes, typeof(NewsOperations), appI.lc, RoadmapDetail.ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                //load cached result
                newsRes = AppSingleton.Instance.GetCachedApiResponse<NewsListResponse>(typeof(NewsOperations), appI.lc, RoadmapDetail.ID.Value);
                if (newsRes == null)
                    newsRes = new NewsListResponse() { ErrorMessage = ex.Message };
            }

            if (lRes!=null && string.IsNullOrEmpty(newsRes.ErrorMessage))
            {
                NewsList = newsRes.ResponseData;
            }
            else
            {
                ShowErrorAlert(newsRes.ErrorMessage, "alert.close");
                return;
            }

            // Built last, so the map only appears once roadmap, routes, POIs and news have all
            // loaded.
            MapForm = new FormsApp.Core.Command.AppNavigatorForm(this.RoadmapDetail, true, Routes, false, Pois, null, null, null, null, null);
        }

        public override void OnActivate()
        {
            base.OnActivate();
        }

        protected void LoadHtmlContent(string html)
        {
            // The converter wraps the raw HTML in its styling; null is passed as its second
            // argument.
            this.ContentWebViewSource = StyledHtmlSourceConverter.GetStyledSourceForHtml(html, null);
        }
    }
}
