/*
 * Receives Android location callbacks and forwards each one to an SKDroidLocationManager that it
 * holds only through a WeakReference field. The listener that is registered with the system
 * therefore does not hold the manager strongly. While that reference yields null, every callback
 * is dropped.
 */
using System;

using Android.Locations;
using Android.OS;
using Android.Runtime;

namespace SymeNia
{
    public class SKDroidLocationListener : Java.Lang.Object, ILocationListener
    {
        protected WeakReference locationManagerReference;
        public SKDroidLocationManager LocationManager
        {
            get
            {
                // Read again on each callback. A null result means the manager is gone or was
                // never set, and the callback then does nothing.
                return (SKDroidLocationManager)TaltaDex.SKUtils.getWeakObject(locationManagerReference);
            }
            set
            {
                TaltaDex.SKUtils.setWeakObject(ref locationManagerReference, value);
            }
        }

        /// <summary>
        /// SKDroidLocationManager creates this listener with itself as the target.
        /// </summary>
        public SKDroidLocationListener(SKDroidLocationManager locationManager)
        {
            LocationManager = locationManager;
        }

        public void OnLocationChanged(Location location)
        {
            if (LocationManager != null)
            {
                LocationManager.OnLocationChanged(location);
            }
        }

        public void OnProviderDisabled(string provider)
        {
            if (LocationManager != null)
            {
                LocationManager.OnProviderDisabled(provider);
            }
        }

        public void OnProviderEnabled(string provider)
        {
            if (LocationManager != null)
            {
                LocationManager.OnProviderEnabled(provider);
            }
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
            if (LocationManager != null)
            {
                LocationManager.OnStatusChanged(provider, status, extras);
            }
        }
    }
}
