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
    public class AppRouteDetailViewModel : AppBaseViewModel
    {
        #region Attributi
        AppNavigatorForm detailForm;
        Route detailRoute;
        protected bool isMapHidden = true;
        #endregion

        #region Proprietà
        public AppNavigatorForm DetailForm
        {
            get { return detailForm; }
            set { SetProperty(ref detailForm, value); }
        }
        public Route DetailRoute
        {
            get { return detailRoute; }
            set { SetProperty(ref detailRoute, value); }
        }

        public bool IsMapHidden
        {
            get { return isMapHidden; }
            set { SetProperty(ref isMapHidden, value); }
        }

        public object SelectedDetailItem
        {
            get { return null; }
            set
            {
                if (value is POI)
                {
                    AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(value);
                }
                NotifyOfPropertyChange("SelectedDetailItem");
            }
        }

        public ICommand ToggleCommand { get; protected set; }
        public ICommand PrevCommand { get; protected set; }
        public ICommand NextCommand { get; protected set; }
        public ICommand NavigatorCommand { get; protected set; }
        #endregion


        #region Costruttore
        public AppRouteDetailViewModel()
        {

            ToggleCommand = new Command(obj =>
            {
                IsMapHidden = !IsMapHidden;
            });
            PrevCommand = new Command(obj =>
            {
                int position = DetailForm.Routes[0].Position - 1;
                DetailForm.Routes[0] = detailForm.AllRoutes[position];
                initAsync(DetailForm);
            });
            NextCommand = new Command(obj =>
            {
                int position = DetailForm.Routes[0].Position + 1;
                DetailForm.Routes[0] = detailForm.AllRoutes[position];
                initAsync(DetailForm);
            });
            NavigatorCommand = new Command(obj =>
            {
                IList<Route> routes = new List<Route>();
                routes.Add(DetailForm.Routes[0]);
                var form = new AppNavigatorForm(DetailForm.RoadmapDetail, true, routes, true, DetailForm.Pois);
                AppSingleton.Instance.NavigationService.Navigate<AppNavigatorPage>(form);
            });
        }
        #endregion
        #region Metodi
        protected async System.Threading.Tasks.Task initAsync(AppNavigatorForm DetailForm)
        {
            if (DetailForm == null || DetailForm.Routes.Count == 0)
            {
                throw new Exception("Unable to load detail: empty route");
            }

            if (!DetailForm.Routes[0].ID.HasValue)
            {
                throw new Exception("Unable to load detail: invalid route");
            }
            IsBusy = true;
            RouteResponse rr;
            try
            {
                rr = await RouteOperationsExtensions.GetAsync(
                      new RouteOperations(appI.apiClient),
                      appI.lc,
                      DetailForm.Routes[0].ID.Value,
                      appI.TokenString);

                if (!string.IsNullOrEmpty(rr.ErrorMessage))
                {
                    throw new Exception(rr.ErrorMessage);

                }
                AppSingleton.Instance.SaveApiResponse(rr, typeof(RouteOperations), appI.lc, DetailForm.Routes[0].ID.Value);
            }
            catch (Exception ex)
            {
                log.ilog(ex);
                rr = AppSingleton.Instance.GetCachedApiResponse<RouteResponse>(typeof(RouteOperations), appI.lc, DetailForm.Routes[0].ID.Value);
                if (rr == null)
                    rr = new RouteResponse()
                    {
                        ErrorMessage = ex.Message
                    };

            }
            #region "Parse Results"
            if (rr != null && string.IsNullOrEmpty(rr.ErrorMessage))
            {

                // Position and IsLast are set before the route is published, so its bindings read them.
                rr.ResponseData.Position = DetailForm.Routes[0].Position;
                rr.ResponseData.IsLast = DetailForm.Routes[0].IsLast;
                DetailRoute = rr.ResponseData;
                this.DetailForm = DetailForm;
            }
            else
            {
                ShowErrorAlert(rr.ErrorMessage, "alert.close");
            }

            #endregion
            IsBusy = false;


        }
        public override void OnParamReceived(object obj)
        {
            if (obj is AppNavigatorForm)
                initAsync((AppNavigatorForm)obj);
        }
        public override void OnActivate()
        {
            base.OnActivate();
        }
        #endregion
    }


}
