/*
 * Loads the POI types once a navigation form arrives and pairs them into rows for the page. A
 * tapped type starts a search that publishes its points in Pois. Both loads follow the same steps:
 * call the API, treat an ErrorMessage as a failure, and save a good reply to the cache. On any
 * exception they fall back to the cached reply, or to a new reply carrying the error text, which
 * leads to an alert. IsBusy is set at the start of each load and cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.DataTypes;
using FormsApp.Pages;
using Xamarin.Forms;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// The point of interest types, two per row; a tapped type lists its points of interest, and a
    /// tapped point opens its detail. API replies fall back to the cache.
    /// </summary>
    public class AppPoiCategoriesViewModel : AppBaseViewModel
    {
        protected BomDoc document;
        public BomDoc Document
        {
            get { return document; }
            set { SetProperty(ref document, value); }
        }

        protected List<PoiTypeGroup> groups;
        public List<PoiTypeGroup> Groups
        {
            get { return groups; }
            set { SetProperty(ref groups, value); }
        }

        protected IList<POI> pois;
        public IList<POI> Pois
        {
            get { return pois; }
            set { SetProperty(ref pois, value); }
        }

        /// <summary>
        /// The getter always returns null, so the list keeps no selection. A non-null set navigates
        /// to the detail page, and the change notice makes bindings read that null again.
        /// </summary>
        public POI SelectedPoi
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(value);
                    NotifyOfPropertyChange("SelectedPoi");
                }
            }
        }

        /// <summary>
        /// Gets the tapped PoiType.
        /// </summary>
        public ICommand TypeTappedCommand { get; protected set; }

        public AppPoiCategoriesViewModel()
        {
            // Types without an ID are ignored; the search filters only on the type ID.
            TypeTappedCommand = new Command(obj =>
            {
                PoiType type = obj as PoiType;
                if (type != null && type.ID.HasValue)
                    Search(new PoiSearch() { Type = type.ID });
            });
        }

        public override void OnParamReceived(object obj)
        {
            if (obj is AppNavigatorForm)
            {
                Document = ((AppNavigatorForm)obj).Document;
                // Types load again for every form received; LoadTypes is async void, so this call
                // returns before they arrive.
                LoadTypes();
            }
        }

        protected async void LoadTypes()
        {
            IsBusy = true;
            PoiTypeListResponse response;
            try
            {
                response = await PoiExtensions.GetTypesAsync(new Poi(appI.apiClient), appI.lc);
                // A reply that carries an error message is treated like a failed call, so the
                // cache fallback below applies to it too.
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                // Cached under the Poi type and the language with a null key, which is the same
                // key the catch reads back.
                AppSingleton.Instance.SaveApiResponse(response, typeof(Poi), appI.lc, null);
            }
            catch (Exception e)
            {
                log.ilog(e);
                // A cached reply from an earlier success replaces the failed one. With none, a new
                // reply carrying the exception text reaches the error alert below.
                response = AppSingleton.Instance.GetCachedApiResponse<PoiTypeListResponse>(typeof(Poi), appI.lc, null);
                if (response == null)
                    response = new PoiTypeListResponse() { ErrorMessage = e.Message };
            }
            if (string.IsNullOrEmpty(response.ErrorMessage) && response.ResponseData != null)
            {
                // Two types per row; an odd last type gets a row of its own.
                List<PoiTypeGroup> list = new List<PoiTypeGroup>();
                // With five types, i takes the values 0, 2 and 4, giving the rows [0,1], [2,3] and
                // [4].
                for (int i = 0; i < response.ResponseData.Count; i += 2)
                {
                    // Each row carries TypeTappedCommand so its cells can invoke it with their own
                    // type.
                    PoiTypeGroup g = new PoiTypeGroup() { TappedCommand = TypeTappedCommand };
                    g.Group.Add(response.ResponseData[i]);
                    if (i + 1 < response.ResponseData.Count)
                        g.Group.Add(response.ResponseData[i + 1]);
                    list.Add(g);
                }
                Groups = list;
            }
            else
            {
                ShowErrorAlert(response.ErrorMessage);
            }
            IsBusy = false;
        }

        protected async void Search(PoiSearch filters)
        {
            IsBusy = true;
            PoiListResponse response;
            try
            {
                // Same fallback steps as LoadTypes, but the cache key is the filters object and
                // the user's token is sent.
                response = await PoiExtensions.SearchAsync(new Poi(appI.apiClient), appI.lc, filters, appI.TokenString);
                if (!string.IsNullOrEmpty(response.ErrorMessage)) throw new Exception(response.ErrorMessage);
                AppSingleton.Instance.SaveApiResponse(response, typeof(Poi), appI.lc, filters);
            }
            catch (Exception e)
            {
                log.ilog(e);
                response = AppSingleton.Instance.GetCachedApiResponse<PoiListResponse>(typeof(Poi), appI.lc, filters);
                if (response == null)
                    response = new PoiListResponse() { ErrorMessage = e.Message };
            }
            // Unlike LoadTypes, ResponseData is assigned as is, even when it is null.
            if (string.IsNullOrEmpty(response.ErrorMessage))
                Pois = response.ResponseData;
            else
                ShowErrorAlert(response.ErrorMessage);
            IsBusy = false;
        }
    }
}
