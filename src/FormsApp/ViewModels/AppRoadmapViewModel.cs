/*
 * Searches roadmaps by travel mode, duration, distance and difficulty, and exposes the results and
 * the filter pickers for binding. Each filter setter updates the shared Filters object and calls
 * SearchAction, which queries the API, caches the response, falls back to the cache on failure and
 * keeps only the newest search's result. A navigation parameter either supplies a fixed roadmap
 * list, which turns searching off, or sets the region and mode and starts a forced search. The
 * picker lists are built lazily from Global arrays: index 0 means no filter, and the last index
 * means above the final bound.
 */
using System;
using System.Collections.Generic;
using com.braratro.lorvelor.Models;
using System.Windows.Input;
using Xamarin.Forms;
using FormsApp.Pages;
using FormsApp.Core.Command;
using System.Net.Http;
using com.braratro.lorvelor;

namespace FormsApp.ViewModels
{
    public class AppRoadmapViewModel : AppBaseViewModel
    {
        /// <summary>
        /// UNDEFINED is the default value of SearchBy until a mode is chosen; ChangeSearchBy treats
        /// it like FOOT.
        /// </summary>
        public enum RoadmapSearchBy
        {
            UNDEFINED,
            FOOT,
            BIKE
        }

        //*********************************************************
        //       VARIABLES
        //*********************************************************
        protected IList<Roadmap> dataSource;
        protected bool searchDisabled;
        /// <summary>
        /// Incremented by each SearchAction call, so a finished search can tell whether a newer one
        /// has started.
        /// </summary>
        int searchCount;

        protected List<string> durationList;
        int selectedDurationIndex;
        protected List<string> readableDistanceList;
        protected List<string> distanceList;
        int selectedDistanceIndex;
        protected List<string> difficultyList;
        int selectedDifficultyIndex;

        //*********************************************************
        //       COMMAND
        //*********************************************************
        public ICommand FootCommand { get; protected set; }
        public ICommand BikeCommand { get; protected set; }
        public ICommand ShowMapCommand { get; protected set; }

        //*********************************************************
        //       SERVICES
        //*********************************************************
        public RoadmapSearchBy SearchBy { get; protected set; }

        /// <summary>
        /// Shared filter state that the setters and ChangeSearchBy change in place. Every search
        /// sends all its current values, so changing one filter keeps the others.
        /// </summary>
        protected RoadmapSearch Filters = new RoadmapSearch();

        public AppRoadmapViewModel()
        {
            FootCommand = new Command(obj =>
            {
                ChangeSearchBy(RoadmapSearchBy.FOOT);
            });

            BikeCommand = new Command(obj =>
            {
                ChangeSearchBy(RoadmapSearchBy.BIKE);
            });

            ShowMapCommand = new Command(obj =>
            {
                AppSingleton.Instance.NavigationService.Navigate<MapPage>(null);
            });
        }

        /// <summary>
        /// Returns early when the mode is unchanged unless force is set. Any value other than BIKE
        /// selects FOOT with Mode 1, while BIKE uses Mode 2. The mode is stored on the singleton
        /// and both flags are raised before the search runs.
        /// </summary>
        public void ChangeSearchBy(RoadmapSearchBy searchBy, bool force = false)
        {
            if (searchBy == SearchBy && !force)
                return;

            if (searchBy == RoadmapSearchBy.BIKE)
            {
                SearchBy = RoadmapSearchBy.BIKE;
                Filters.Mode = 2;
            }
            else
            {
                SearchBy = RoadmapSearchBy.FOOT;
                Filters.Mode = 1;
            }
            AppSingleton.Instance.CurrentSearchBy = SearchBy;
            OnPropertyChanged("IsByFoot");
            OnPropertyChanged("IsByBike");
            SearchAction(Filters);
        }

        public override void OnParamReceived(object obj)
        {
            if (obj is AppNavigatorForm)
            {
                AppNavigatorForm form = obj as AppNavigatorForm;
                // The region is set before the forced search below, so the first query is already
                // limited to it.
                if (form.Region != null)
                    Filters.Region = form.Region.ID;
                // A supplied list is shown as it is, and SearchDisabled makes later filter changes
                // return from SearchAction without querying.
                if (form.Roadmaps != null)
                {
                    DataSource = form.Roadmaps;
                    SearchDisabled = true;
                    return;
                }
                else
                {
                    SearchDisabled = false;
                    // force makes the search run even when SearchBy already equals form.SearchBy.
                    ChangeSearchBy(form.SearchBy, force: true);
                }
            }
        }
        #region properties
        //*********************************************************
        //        Filter choice arrays
        //*********************************************************

        public List<string> DurationList
        {
            get
            {
                // Built and translated once, on first read. With N durations there are N+2
                // entries: all, less than the first, one "from–to" entry per consecutive pair, and
                // more than the last. For example {2,4} gives all, less 2, from 2 to 4, and more
                // 4. At least one duration is required.
                if (durationList == null)
                {
                    
                    durationList = new List<string>();
                    durationList.Add(Translate["filter_all"]);
                    durationList.Add(String.Format("{0} {1}{2}", Translate["less"], Global.durations[0], Translate["hours"])); ;
                    
                    int i = 0;
                    foreach (int px in Global.durations)
                    {
                        if (i > 0)
                            durationList.Add(String.Format("{0} {1}{2} {3} {4}{5}",
                                Translate["from"], Global.durations[i - 1], Translate["hours"], Translate["to"], Global.durations[i], Translate["hours"]));
                        i++;
                    }
                    durationList.Add(String.Format("{0} {1}{2}", Translate["more"], Global.durations[i - 1], Translate["hours"]));
                }
                return durationList;
            }
        }

        public int SelectedDurationIndex
        {
            get { return selectedDurationIndex; }
            // Maps the picker index to bounds in duration units times 60. With durations {2,4}:
            // index 1 gives val 0, so To is 120 and From is unset; index 2 gives From 120 and To
            // 240; index 3 gives val 2, which equals Length, so only From 240 is set; index 0
            // clears both. Every set starts a search.
            set
            {
                SetProperty(ref selectedDurationIndex, value);
                NotifyOfPropertyChange("SelectedDuration");

                // Both bounds are cleared first so a new choice never keeps a bound from the
                // previous one.
                Filters.DurationFrom = null;
                Filters.DurationTo = null;
                if (value > 0 )
                {
                    int val = value - 1;
                    if (val == Global.durations.Length)
                    {
                        //caso >
                        Filters.DurationFrom = Global.durations[val - 1]*60;
                    }
                    else
                    {
                        Filters.DurationTo = Global.durations[val] * 60;
                        if (val > 0)
                            Filters.DurationFrom = Global.durations[val - 1] * 60;
                    }
                }
                SearchAction(Filters);
            }
        }

        public string SelectedDuration
        {
            get { return DurationList[selectedDurationIndex]; }
        }

        //----------------------

        public List<string> DistanceList
        {
            get
            {
                if (distanceList == null)
                {
                    // Fills both lists in one pass, and they stay aligned index by index: full
                    // phrases for the picker, short forms such as "< 10" and "10~20" with units
                    // for SelectedDistance.
                    distanceList = new List<string>();
                    readableDistanceList = new List<string>();

                    distanceList.Add(Translate["filter_all"]);
                    readableDistanceList.Add(Translate["filter_all"]);

                    distanceList.Add(String.Format("{0} {1}{2}", Translate["less"], Global.distances[0], Translate["km"])); ;
                    readableDistanceList.Add(String.Format("< {0}{1}", Global.distances[0], Translate["km"]));
                    
                    int i = 0;
                    foreach (int px in Global.distances)
                    {
                        if (i > 0)
                        {
                            distanceList.Add(String.Format("{0} {1}{2} {3} {4}{5}",
                                Translate["from"], Global.distances[i - 1], Translate["km"], Translate["to"], Global.distances[i], Translate["km"]));
                            readableDistanceList.Add(String.Format("{0}{1}~{2}{3}", Global.distances[i - 1], Translate["km"], Global.distances[i], Translate["km"]));
                        }
                        i++;
                    }
                    distanceList.Add(String.Format("{0} {1}{2}", Translate["more"], Global.distances[i - 1], Translate["km"]));
                    readableDistanceList.Add(String.Format("> {0}{1}", Global.distances[i - 1], Translate["km"]));
                }
                return distanceList;
            }
        }

        /// <summary>
        /// readableDistanceList only exists after DistanceList has run, so this forces it to be
        /// built first.
        /// </summary>
        public List<string> ReadableDistanceList
        {
            get
            {
                if (distanceList == null)
                {
                    var l = DistanceList;
                }
                return readableDistanceList;
            }
        }

        public int SelectedDistanceIndex
        {
            get { return selectedDistanceIndex; }
            // Same mapping as duration, but the distance values are used without scaling. With
            // distances {10,20}, index 2 gives LengthFrom 10 and LengthTo 20, and index 3 gives
            // LengthFrom 20 only.
            set
            {
                SetProperty(ref selectedDistanceIndex, value);
                NotifyOfPropertyChange("SelectedDistance");

                Filters.LengthFrom = null;
                Filters.LengthTo = null;
                if (value > 0)
                {
                    int val = value - 1;
                    if (val == Global.distances.Length)
                    {
                        //caso >
                        Filters.LengthFrom = Global.distances[val - 1];
                    }
                    else
                    {
                        Filters.LengthTo = Global.distances[val];
                        if (val > 0)
                            Filters.LengthFrom = Global.distances[val - 1];
                    }
                }
                SearchAction(Filters);
            }
        }

        public string SelectedDistance
        {
            // Shows the short form, which sits at the same index as the picker entry.
            get { return ReadableDistanceList[selectedDistanceIndex]; }
        }

        //------------------------
        
        public List<string> DifficultyList
        {
            get
            {
                if (difficultyList == null)
                {
                    difficultyList = new List<string>();
                    difficultyList.Add(Translate["filter_all"]);
                    // After the "all" entry comes one translated entry for each key in
                    // Global.difficulties.
                    foreach (string px in Global.difficulties)
                        difficultyList.Add(Translate[px]);
                }
                return difficultyList;
            }
        }

        public int SelectedDifficultyIndex
        {
            get { return selectedDifficultyIndex; }
            set
            {
                // value-1 indexes Global.difficultiesCodes, so that array must follow the same
                // order as Global.difficulties; index 0 clears the filter.
                SetProperty(ref selectedDifficultyIndex, value);
                NotifyOfPropertyChange("SelectedDifficulty");
                
                if (value > 0)
                    Filters.Difficulty = Global.difficultiesCodes[value - 1];
                else
                    Filters.Difficulty = null;
                SearchAction(Filters);
            }
        }

        public string SelectedDifficulty
        {
            get 
            {
                return DifficultyList[selectedDifficultyIndex];
            }
        }
        #endregion properties

        #region data

        protected async void SearchAction(RoadmapSearch Filters)
        {
            // The parameter shadows the field, and every caller here passes the field itself. A
            // response with an error message is turned into an exception, so both kinds of failure
            // reach the cache fallback.
            if (SearchDisabled) return;
            // Only the latest search shows its result and ends the busy state.
            int search = ++searchCount;
            IsBusy = true;
            RoadmapListResponse response;
            try
            {
                response = await new RoadmapOperations(appI.apiClient).SearchAsync(appI.lc, Filters : Filters, apiToken: appI.TokenString);
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(response, typeof(RoadmapOperations), AppSingleton.Instance.lc, Filters);
            }
            catch (Exception e)
            {
                log.ilog(e);
                // The cache key of the RoadmapOperations type, lc and Filters matches the save
                // above; a miss becomes an error response carrying the exception message.
                response = AppSingleton.Instance.GetCachedApiResponse<RoadmapListResponse>(typeof(RoadmapOperations), AppSingleton.Instance.lc, Filters);
                if (response == null)
                    response = new RoadmapListResponse() { ErrorMessage = e.Message };
            }
            // For example, if searches 1 and 2 overlap and search 1 finishes last, then search is
            // 1 and searchCount is 2, so the older result is dropped and IsBusy is left for search
            // 2 to clear.
            if (search != searchCount) return;
            if (response != null && string.IsNullOrEmpty(response.ErrorMessage))
                DataSource = response.ResponseData;
            else
            {
                ShowErrorAlert(response.ErrorMessage);
            }
            IsBusy = false;
        }

        public IList<Roadmap> DataSource
        {
            get { return dataSource; }
            set
            {
                // RoadmapCountMessage is derived from DataSource, so it is raised with it.
                SetProperty(ref dataSource, value);
                NotifyOfPropertyChange("RoadmapCountMessage");
            }
        }

        public bool IsByFoot
        {
            get { return SearchBy == RoadmapSearchBy.FOOT; }
        }

        public bool IsByBike
        {
            get { return SearchBy == RoadmapSearchBy.BIKE; }
        }

        public bool SearchDisabled
        {
            get { return searchDisabled; }
            set
            {
                SetProperty(ref searchDisabled, value);
                NotifyOfPropertyChange("SearchEnabled");
            }
        }

        public bool SearchEnabled
        {
            get { return !SearchDisabled; }
        }

        public string RoadmapCountMessage
        {
            // A null DataSource counts as 0.
            get { return string.Format("{0} {1}", DataSource?.Count ?? 0, Translate["roadmaps_count"]); }
        }

        /// <summary>
        /// The getter always returns null, so no item stays selected. A non-null set opens the
        /// detail page for that roadmap and then raises the property, so bindings read null again.
        /// A null set, as from that re-read, does nothing.
        /// </summary>
        public Roadmap SelectedRoadmapItem
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    AppSingleton.Instance.NavigationService.Navigate<AppRoadmapDetailPage>(value);


                    NotifyOfPropertyChange("SelectedRoadmapItem");
                }
            }
        }
    }
    #endregion
}
