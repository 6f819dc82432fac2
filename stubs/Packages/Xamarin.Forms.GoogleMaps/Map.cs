// Stand-in for Xamarin.Forms.GoogleMaps (not served here): the map view and its parts as GPXTrack, AppMapView, CustomMap and
// MapPage use them. There is no native map (a map renderer is plain): the Map keeps its pins, polylines, style, settings and
// region, and the host shows them; the host selects a pin by setting SelectedPin, which raises SelectedPinChanged.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Xamarin.Forms.GoogleMaps
{
    public class Map : View
    {
        Pin selectedPin;

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public IList<Polyline> Polylines { get; } = new ObservableCollection<Polyline>();
        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        public MapStyle MapStyle { get; set; }
        public MapSpan VisibleRegion { get; private set; }

        public event EventHandler<SelectedPinChangedEventArgs> SelectedPinChanged;

        /// <summary>
        /// SelectedPin is a plain property here that raises PropertyChanged and SelectedPinChanged
        /// itself, unlike the library, where it is a bindable property that a XAML binding can
        /// target.
        /// </summary>
        public Pin SelectedPin
        {
            get { return selectedPin; }
            set
            {
                if (selectedPin == value)
                    return;
                selectedPin = value;
                OnPropertyChanged();
                SelectedPinChanged?.Invoke(this, new SelectedPinChangedEventArgs(value));
            }
        }

        /// <summary>
        /// The animate argument is ignored and VisibleRegion takes the span at once, where in the
        /// library the native camera moves and VisibleRegion follows the camera.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            VisibleRegion = mapSpan;
            OnPropertyChanged(nameof(VisibleRegion));
        }
    }

    public class UiSettings
    {
        public bool MyLocationButtonEnabled { get; set; }
    }

    public class SelectedPinChangedEventArgs : EventArgs
    {
        public SelectedPinChangedEventArgs(Pin selectedPin)
        {
            SelectedPin = selectedPin;
        }

        public Pin SelectedPin { get; }
    }

    public enum PinType { Generic, Place, SavedPin }

    public class Pin
    {
        public PinType Type { get; set; }
        public Position Position { get; set; }
        public string Label { get; set; }
        public object Tag { get; set; }
        public BitmapDescriptor Icon { get; set; }
    }

    public class Polyline
    {
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; }
        public IList<Position> Positions { get; } = new List<Position>();
    }

    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public bool Equals(Position other) { return Latitude == other.Latitude && Longitude == other.Longitude; }
        public override bool Equals(object obj) { return obj is Position && Equals((Position)obj); }
        public override int GetHashCode() { return HashCode.Combine(Latitude, Longitude); }
        public static bool operator ==(Position left, Position right) { return left.Equals(right); }
        public static bool operator !=(Position left, Position right) { return !left.Equals(right); }
    }

    public struct Distance
    {
        const double MetersPerMile = 1609.344;

        Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Kilometers { get { return Meters / 1000; } }

        public static Distance FromKilometers(double kilometers) { return new Distance(kilometers * 1000); }
        public static Distance FromMiles(double miles) { return new Distance(miles * MetersPerMile); }
    }

    public class MapSpan
    {
        MapSpan(Position center, Distance radius)
        {
            Center = center;
            Radius = radius;
        }

        public Position Center { get; }
        public Distance Radius { get; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) { return new MapSpan(center, radius); }
    }

    public class MapStyle
    {
        MapStyle(string jsonStyle)
        {
            JsonStyle = jsonStyle;
        }

        public string JsonStyle { get; }

        public static MapStyle FromJson(string json) { return new MapStyle(json); }
    }

    // An icon read from a stream (null when the resource is missing), known by its id.
    public class BitmapDescriptor
    {
        internal BitmapDescriptor(string id, Stream stream)
        {
            Id = id;
            Stream = stream;
        }

        public string Id { get; }
        public Stream Stream { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromStream(Stream stream, string id) { return new BitmapDescriptor(id, stream); }
    }
}
