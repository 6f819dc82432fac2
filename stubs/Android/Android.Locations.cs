// Stand-in for the Android host (plain): the device's location. The position is the one the setting ANDROID_LOCATION
// gives ("latitude,longitude", with a dot for decimals); without it no provider is enabled, as on a phone with
// location off; ANDROID_LOCATION_PROVIDERS may name the providers that are on.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.OS;

namespace Android.Locations
{
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
        public double Altitude { get; set; }
        public float Bearing { get; set; }
        public float Speed { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Criteria : Java.Lang.Object
    {
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        readonly List<ILocationListener> listeners = new List<ILocationListener>();

        // The device's position now, as the setting gives it (null: none).
        static Location Position(string provider)
        {
            string[] parts = (Environment.GetEnvironmentVariable("ANDROID_LOCATION") ?? "").Split(',');
            if (parts.Length < 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double latitude)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double longitude))
                return null;
            return new Location(provider) { Latitude = latitude, Longitude = longitude };
        }

        // With a position, the providers ANDROID_LOCATION_PROVIDERS names ("gps,network,passive"; all when unset).
        public bool IsProviderEnabled(string provider)
        {
            string enabled = Environment.GetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS");
            return Position(provider) != null && (enabled == null || Array.IndexOf(enabled.Split(','), provider) >= 0);
        }

        // The most accurate provider (enabled, if asked).
        public string GetBestProvider(Criteria criteria, bool enabledOnly)
        {
            foreach (string provider in new[] { GpsProvider, NetworkProvider })
                if (!enabledOnly || IsProviderEnabled(provider))
                    return provider;
            return null;
        }

        // The host's side, after the settings changed: the listeners hear of a provider turned on or off, and of the
        // device's new position.
        public void ProviderSwitched(string provider, bool enabled)
        {
            foreach (var listener in listeners.ToArray())
                if (enabled)
                    listener.OnProviderEnabled(provider);
                else
                    listener.OnProviderDisabled(provider);
        }

        public void PositionChanged()
        {
            foreach (var listener in listeners.ToArray())
            {
                Location location = Position(GpsProvider);
                if (location != null)
                    listener.OnLocationChanged(location);
            }
        }

        public Location GetLastKnownLocation(string provider) { return Position(provider); }

        // The listener gets the position on the main loop once its updates start.
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!listeners.Contains(listener))
                listeners.Add(listener);
            MainLoop.Post(() =>
            {
                Location location = Position(provider);
                if (location != null && listeners.Contains(listener))
                    listener.OnLocationChanged(location);
            });
        }

        public void RemoveUpdates(ILocationListener listener) { listeners.Remove(listener); }
    }
}
