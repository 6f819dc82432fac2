/*
 * Shows one POI passed in by navigation. init displays it at once, reloads it from the API with
 * the cache as fallback, then builds MapForm so the map shows only this point. ToggleCommand shows
 * or hides the map. RelatedRoadmapsCommand fetches the roadmaps linked to the point and opens them
 * in the roadmap list. MyBestObject lets the base class bookmark the current point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.Pages;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// Detail of one point of interest: reloaded from the API with a cached fallback, shown on the
    /// map and bookmarkable; its related roadmaps open in the roadmap list.
    /// </summary>
    public class AppPoiDetailViewModel : AppBaseViewModel
    {
        protected POI poiDetail;
        public POI PoiDetail
        {
            get { return poiDetail; }
            set
            {
                SetProperty(ref poiDetail, value);
                // IsBookmark depends on the current point, so it is re-announced each time
                // PoiDetail is set, including the second set after the reload.
                NotifyOfPropertyChange("IsBookmark");
            }
        }

        protected AppNavigatorForm mapForm;
        public AppNavigatorForm MapForm
        {
            get { return mapForm; }
            set { SetProperty(ref mapForm, value); }
        }

        /// <summary>
        /// The map starts hidden until ToggleCommand flips this flag.
        /// </summary>
        protected bool isMapHidden = true;
        public bool IsMapHidden
        {
            get { return isMapHidden; }
            set { SetProperty(ref isMapHidden, value); }
        }

        public ICommand ToggleCommand { get; protected set; }
        public ICommand RelatedRoadmapsCommand { get; protected set; }

        public AppPoiDetailViewModel()
        {
            ToggleCommand = new Command(obj =>
            {
                IsMapHidden = !IsMapHidden;
            });

            RelatedRoadmapsCommand = new Command(async obj =>
            {
                IsBusy = true;
                try
                {
                    // Uses the current point's ID. An error reply becomes an exception, so the
                    // catch logs it and shows it; this command has no cache fallback.
                    RoadmapListResponse res = await PoiExtensions.RelatedRoadmapsAsync(new Poi(appI.apiClient), appI.lc, PoiDetail.ID.Value);
                    if (!string.IsNullOrEmpty(res.ErrorMessage))
                        throw new Exception(res.ErrorMessage);
                    // Navigation happens only on a good reply, with a form that carries only the
                    // roadmap list.
                    AppSingleton.Instance.NavigationService.Navigate<AppRoadmapPage>(new AppNavigatorForm() { Roadmaps = res.ResponseData });
                }
                catch (Exception ex)
                {
                    log.ilog(ex);
                    ShowErrorAlert(ex.Message);
                }
                // Reached after both success and error, so the busy flag is cleared either way.
                IsBusy = false;
            });
        }

        protected override object MyBestObject()
        {
            return PoiDetail;
        }

        public override void OnParamReceived(object obj)
        {
            if (obj is POI)
            {
                // Any other parameter type is ignored and leaves the current point as it is.
                init((POI)obj);
            }
        }

        /// <summary>
        /// The passed point is shown at once; the full one from the API (or the cache) replaces it.
        /// </summary>
        protected async void init(POI poi)
        {
            PoiDetail = poi;
            PoiResponse res;
            try
            {
                // Requires poi.ID. A good reply is cached with the ID as its key, which is the key
                // the fallback reads back.
                res = await PoiExtensions.GetAsync(new Poi(appI.apiClient), appI.lc, poi.ID.Value, appI.TokenString);
                if (!string.IsNullOrEmpty(res.ErrorMessage))
                    throw new Exception(res.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(res, typeof(Poi), appI.lc, poi.ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                res = AppSingleton.Instance.GetCachedApiResponse<PoiResponse>(typeof(Poi), appI.lc, poi.ID.Value);
                if (res == null)
                    res = new PoiResponse() { ErrorMessage = ex.Message };
            }

            // On failure the point passed in stays on screen, and only the alert is added.
            if (string.IsNullOrEmpty(res.ErrorMessage) && res.ResponseData != null)
                PoiDetail = res.ResponseData;
            else
                ShowErrorAlert(res.ErrorMessage);

            // Built after the load so the map gets the final PoiDetail: no roadmap, routes hidden,
            // and POIs shown from a one-item list.
            MapForm = new AppNavigatorForm(null, false, null, true, new List<POI>() { PoiDetail });
        }
    }
}
