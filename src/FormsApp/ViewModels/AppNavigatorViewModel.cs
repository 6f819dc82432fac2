/*
 * Backs a map screen that receives an AppNavigatorForm through OnParamReceived. For each route
 * that has an ID, init gathers the other users travelling on it, but only when location is
 * enabled. It then stores the form in MapForm. While the page is active, the view model listens to
 * SKLocationManager and pushes every location it reports to the server, as long as a route ID was
 * found and the current user shares their position. Deactivation stops listening and sends a
 * zeroed position. PinSelectedCommand opens the detail page of a POI, chosen by its index.
 */
using System;
using System.Windows.Input;
using com.braratro.lorvelor.Models;
using com.braratro.lorvelor;
using FormsApp.Core.Command;
using FormsApp.Pages;
using Xamarin.Forms;
using TaltaDex;
using System.Collections.Generic;

namespace FormsApp.ViewModels
{
    /// <summary>
    /// Implements the listener interface so SKLocationManager can call the Ready and Update
    /// callbacks below while this instance is registered.
    /// </summary>
    public class AppNavigatorViewModel : AppBaseViewModel, SKLocationManagerListener
    {

        public override void OnParamReceived(object obj)
        {
            // Any other parameter type is ignored and MapForm keeps its previous value.
            if (obj is AppNavigatorForm)
            {
                init((AppNavigatorForm)obj);
            }
        }

        protected AppNavigatorForm mapForm;
        public AppNavigatorForm MapForm
        {
            get { return mapForm; }
            set { SetProperty(ref mapForm, value); }
        }

        public ICommand PinSelectedCommand { get; protected set; }

        public bool ShouldShowUserPosition
        {
            // Read afresh on each access; no change notification is raised for it here.
            get { return AppSingleton.IsLocationEnabled; }
        }


        public AppNavigatorViewModel()
        {
            PinSelectedCommand = new Command((obj) =>
            {
                // The command parameter must be a boxed int index into MapForm.Pois; anything
                // else, such as the string "2", gives null through the as-cast, and nothing
                // happens.
                int? pos = (obj as int?);
                if (pos != null)
                {
                    AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(this.MapForm.Pois[pos.Value]);
                }
            });
        }

        /// <summary>
        /// The last non-null route ID that init sees, e.g. routes with IDs 4, null, 9 leave 9. Zero
        /// means no route, and then OnActivate and OnDeactivate skip all position sharing.
        /// </summary>
        int RouteID = 0;

        protected void init(AppNavigatorForm InitForm)
        {
            if (InitForm.Routes != null)
            {
                if (ShouldShowUserPosition)
                {
                    // The user list is replaced rather than appended, so calling init again does
                    // not duplicate travellers.
                    InitForm.UserList = new List<User>();
                    foreach (Route r in InitForm.Routes)
                    {
                        if (r.ID != null)
                        {
                            RouteID = r.ID.Value;
                            InitForm.UserList.AddRange(GetUsersForRouteID(r.ID.Value));
                        }
                    }
                }
            }

            if (InitForm == null)
                throw new System.Exception("Unable to load navigator: empty form");
            // Throwing here leaves MapForm unchanged and lets the exception leave OnParamReceived.
            if (InitForm.Routes == null || InitForm.Routes.Count == 0)
                throw new System.Exception("Unable to load navigator: empty routes");

            this.MapForm = InitForm;
        }

        public IList<User> GetUsersForRouteID(int RouteID)
        {
            IList<User> list = new List<User>();
            // ResponseData is read straight from the synchronous call, so fetching users for
            // several routes blocks the caller once per route.
            foreach (User u in UsersExtensions.GetTravelingByRoute(new Users(appI.apiClient), appI.lc, RouteID).ResponseData)
            {
                // string.Equals is ordinal and case-sensitive, so only an exact match with
                // appI.username drops the current user from the list.
                if (!u.Email.Equals(appI.username))
                {
                    list.Add(u);
                }
            }
            return list;
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // Sharing needs three things: a route found by init, a current user object, and
            // SharePosition explicitly true. A null user or a null flag counts as not sharing.
            if (RouteID > 0)
            {
                if (appI.LorvelorUser != null)
                {
                    if (appI.LorvelorUser.SharePosition != null)
                    {
                        if (appI.LorvelorUser.SharePosition.Value == true)
                        {
                            // The listener is added before start, so any callback raised while
                            // starting already reaches this instance.
                            SKLocationManager.Instance.addListener(this);
                            SKLocationManager.Instance.start();
                            if (SKLocationManager.Instance != null && SKLocationManager.Instance.lastLocation != null)
                                UpdateUserPosition(SKLocationManager.Instance.lastLocation.latitude, SKLocationManager.Instance.lastLocation.longitude);
                            else
                                UpdateUserPosition(0, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same conditions as OnActivate, so it undoes exactly what activation set up: it
        /// stops updates, unregisters, then clears the position on the server.
        /// </summary>
        public override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (RouteID > 0)
            {
                if (appI.LorvelorUser != null)
                {
                    if (appI.LorvelorUser.SharePosition != null)
                    {
                        if (appI.LorvelorUser.SharePosition.Value == true)
                        {
                            SKLocationManager.Instance.stop();
                            SKLocationManager.Instance.removeListener(this);
                            ResetUserPosition();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the coordinates to the local user object first, then sends them. Being async
        /// void, each call runs fire-and-forget, so several sends can be in flight at once.
        /// </summary>
        private async void UpdateUserPosition(double latitude, double longitude)
        {
            appI.LorvelorUser.Latitude = latitude;
            appI.LorvelorUser.Longitude = longitude;
            try
            {
                // The API takes longitude before latitude, the reverse of this method's
                // parameters.
                await UsersExtensions.SavePositionAsync(new Users(appI.apiClient), appI.lc, appI.TokenString, RouteID, longitude, latitude);
            }
            catch (Exception e)
            {
                // A position that cannot be sent is logged; the next update sends a new one.
                log.ilog(e);
            }
        }

        private async void ResetUserPosition()
        {
            appI.LorvelorUser.Latitude = 0;
            appI.LorvelorUser.Longitude = 0;
            try
            {
                // Route 0 and coordinates 0,0 are what clears the user's shared position.
                await UsersExtensions.SavePositionAsync(new Users(appI.apiClient), appI.lc, appI.TokenString, 0, 0, 0);
            }
            catch (Exception e)
            {
                log.ilog(e);
            }
        }

        public void SKLocationManagerReady(SKLocationManager locationManager)
        {
            // Reads lastLocation from the manager rather than taking a location argument.
            UpdateUserPosition(locationManager.lastLocation.latitude, locationManager.lastLocation.longitude);
        }

        public void SKLocationManagerAuthDenied(SKLocationManager locationManager)
        {

        }

        public void SKLocationManagerUpdate(SKLocationManager locationManager, SKLocation location)
        {
            // Ignores the location parameter and uses the manager's lastLocation, the same source
            // as the Ready callback.
            UpdateUserPosition(locationManager.lastLocation.latitude, locationManager.lastLocation.longitude);
        }

        public void SKLocationManagerError(SKLocationManager locationManager, int errorCode, string ErrorDescription)
        {

        }


    }
}
