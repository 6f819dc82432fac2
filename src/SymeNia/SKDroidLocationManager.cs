/*
 * The Android implementation of TaltaDex.SKLocationManager, built on the system LocationManager.
 * The constructor maps the requested accuracy to a provider name and a minimum update distance.
 * chooseProvider then falls back to the best enabled provider when that one is off. start seeds
 * lastLocation from cached fixes and registers an SKDroidLocationListener, which forwards updates
 * back to this class. pause, resume and setAppBackgroundStatus stop and restart updates around app
 * backgrounding, and provider enable or disable events re-run chooseProvider and then start.
 */
using System;

using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using TaltaDex;

namespace SymeNia
{
    public class SKDroidLocationManager : TaltaDex.SKLocationManager
    {
        /// <summary>
        /// locationProvider is the provider actually in use, which may differ from
        /// requestedLocationProvider after a fallback. A null value makes serviceIsAvailable false.
        /// </summary>
        protected LocationManager locationManager;
        protected string locationProvider;

        SKLocationAccuracy requestedAccuracy;
        protected string requestedLocationProvider;
        protected float minDistance;

        /// <summary>
        /// _isPaused marks a stop caused by pause, so resume restarts only what pause stopped.
        /// </summary>
        protected bool _isPaused;
        protected bool _isRunning;
        SKDroidLocationListener locationListener;

        public static SKLocationManager initSharedInstance(SKLocationAccuracy accuracy = SKLocationAccuracy.Medium, bool enableBackgroundUpdates = false)
        {
            // Replaces any existing shared instance.
            TaltaDex.SKLocationManager.Instance = new SKDroidLocationManager(accuracy, enableBackgroundUpdates);
            return SKLocationManager.Instance;
        }

        public SKDroidLocationManager(SKLocationAccuracy accuracy = SKLocationAccuracy.Medium, bool enableBackgroundUpdates = false)
        {
            requestedAccuracy = accuracy;
            updateOnBackground = enableBackgroundUpdates;

            locationListener = new SKDroidLocationListener(this);
            locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);


            // Hight uses gps with a minimum distance of 1 m. Medium uses network with 10 m. Low or
            // any other value uses passive with 50 m.
            switch (requestedAccuracy)
            {
                case SKLocationAccuracy.Hight:
                    requestedLocationProvider = "gps";
                    minDistance = 1;
                    break;
                case SKLocationAccuracy.Medium:
                    requestedLocationProvider = "network";
                    minDistance = 10;
                    break;
                case SKLocationAccuracy.Low:
                default:
                    requestedLocationProvider = "passive";
                    minDistance = 50;
                    break;
            }

            chooseProvider();
        }

        public static void setAppBackgroundStatus(bool backgrounded)
        {
            // Acts only when a shared instance exists and background updates are off. Otherwise
            // updates keep running while the app is in the background.
            if (SKLocationManager.instance != null && !SKLocationManager.instance.updateOnBackground)
            {
                if (backgrounded)
                {
                    SKLocationManager.instance.pause();
                }
                else
                {
                    SKLocationManager.instance.resume();
                }
            }
        }

        protected void chooseProvider()
        {
            locationProvider = requestedLocationProvider;
            accuracy = requestedAccuracy;
            // For example, if Medium is requested but network is disabled, GetBestProvider with
            // empty criteria and enabled-only set may return "gps", and accuracy then becomes
            // Hight. If no provider is enabled it returns null, and the name falls back to
            // "passive" with Low accuracy.
            if (locationManager.IsProviderEnabled(locationProvider) == false)
            {
                Criteria locationCriteria = new Criteria();
                locationProvider = locationManager.GetBestProvider(locationCriteria, true);
                accuracy = SKLocationAccuracy.Low;
                if (locationProvider != null)
                {
                    if (locationProvider.Equals("network"))
                    {
                        accuracy = SKLocationAccuracy.Medium;
                    }
                    else if (locationProvider.Equals("gps"))
                    {
                        accuracy = SKLocationAccuracy.Hight;
                    }
                }
                else
                {
                    locationProvider = "passive";
                }
            }
        }

        protected void setNewLocation(Location location)
        {
            if (location != null)
            {
                // Copies latitude, longitude, accuracy, altitude, bearing and speed. A null fix
                // leaves the previous lastLocation unchanged.
                lastLocation = new SKLocation(location.Latitude, location.Longitude, location.Accuracy, location.Altitude, location.Bearing, location.Speed);
            }
        }

        public override bool serviceIsAvailable
        {
            get
            {
                if (locationProvider == null)
                {
                    return false;
                }
                return locationManager.IsProviderEnabled(locationProvider);
            }
        }

        public override void start()
        {
            // When the provider is off, the auth-denied notification is sent and _isRunning stays
            // false, so pause and resume then have no effect.
            if (locationProvider == null || serviceIsAvailable == false)
            {
                notifyLocationManagerAuthDenied();
                return;
            }

            // Cached fixes are tried in the order gps, network, passive, each only while no
            // location is known yet. Callers can therefore have a position before the first update
            // arrives.
            if (lastLocation == null)
                setNewLocation(locationManager.GetLastKnownLocation(LocationManager.GpsProvider));
            if (lastLocation == null)
                setNewLocation(locationManager.GetLastKnownLocation(LocationManager.NetworkProvider));
            if (lastLocation == null)
                setNewLocation(locationManager.GetLastKnownLocation(LocationManager.PassiveProvider));
            // Asks for updates with a 2000 ms minimum interval and a minimum movement of
            // minDistance meters.
            locationManager.RequestLocationUpdates(locationProvider, 2000, minDistance, locationListener);
            _isRunning = true;
        }

        public override void stop()
        {
            locationManager.RemoveUpdates(locationListener);
            _isRunning = false;
        }

        public override void pause()
        {
            if (_isRunning)
            {
                _isPaused = true;
                stop();
            }
        }

        public override void resume()
        {
            if (_isPaused && !_isRunning)
            {
                _isPaused = false;
                start();
            }
        }


        public void OnLocationChanged(Location location)
        {
            setNewLocation(location);
        }

        public void OnProviderDisabled(string provider)
        {
            // Losing the provider in use re-chooses a provider and restarts updates on it.
            if (provider.Equals(locationProvider))
            {
                chooseProvider();
                start();
            }
        }

        public void OnProviderEnabled(string provider)
        {
            // Acts only when the originally requested provider comes back while a fallback is in
            // use. chooseProvider then picks the requested provider again.
            if (provider.Equals(requestedLocationProvider) && !requestedLocationProvider.Equals(locationProvider))
            {
                chooseProvider();
                start();
            }
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {

        }
    }
}
