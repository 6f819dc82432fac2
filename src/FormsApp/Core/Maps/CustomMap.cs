using System;
using System.Collections.Generic;
using Xamarin.Forms.GoogleMaps;

namespace FormsApp.Core.Maps
{
    /// <summary>
    /// Map that keeps its pins with their POI index and the route coordinates, and raises
    /// OnPinSelected with the index of the selected POI.
    /// </summary>
    public class CustomMap : Map
    {
        public class CustomMapPinSelectedEventArgs : EventArgs
        {
            public int PinIndex { get; set; }
        }

        public event EventHandler<CustomMapPinSelectedEventArgs> OnPinSelected;

        public List<CustomPin> CustomPins { get; set; } = new List<CustomPin>();

        public List<List<Position>> RouteCoordinates { get; set; } = new List<List<Position>>();

        public void FirePinSelected(int pinIndex)
        {
            OnPinSelected?.Invoke(this, new CustomMapPinSelectedEventArgs { PinIndex = pinIndex });
        }
    }
}
