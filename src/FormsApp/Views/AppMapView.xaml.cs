/*
 * Shows an AppNavigatorForm on a Google map as route polylines with start and end markers, user
 * markers and POI markers, and reports taps on POI markers through a bindable command. Setting
 * MapForm rebuilds the map through loadMap, which clears every overlay, adds routes, then users,
 * then POIs, and fits the camera to the route points. One CustomMap, created in the constructor,
 * is shared by all members and becomes the view's Content only at the end of loadMap. A tap goes
 * from SelectedPinChanged through GetCustomPin to FirePinSelected, and the map's OnPinSelected
 * event is handled by CustomMap_OnPinSelected, which runs PinSelectedCommand with the POI index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.Core.GPX;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Acr.UserDialogs;
using TaltaDex;
using FormsApp.Core.Maps;
using System.Runtime.InteropServices.ComTypes;

namespace FormsApp.Views
{
    public partial class AppMapView : ContentView
    {
        /// <summary>
        /// Single map control reused across reloads: loadMap clears and refills it, and the
        /// ShowingUser setter and the pin lookup read it.
        /// </summary>
        CustomMap customMap;
        /// <summary>
        /// Form whose routes, users and POIs are drawn; assigning a different value reaches
        /// MapFormChanged and rebuilds the map.
        /// </summary>
        public AppNavigatorForm MapForm
        {
            get { return (AppNavigatorForm)GetValue(MapFormProperty); }
            set
            {
                SetValue(MapFormProperty, value);
            }
        }

        /// <summary>
        /// Two-way bindable property with a null default; BindableObject runs MapFormChanged only
        /// when the new value differs from the stored one.
        /// </summary>
        public static readonly BindableProperty MapFormProperty =
          BindableProperty.Create("MapForm", typeof(AppNavigatorForm), typeof(AppMapView), null,
                                BindingMode.TwoWay, null, MapFormChanged);

        /// <summary>
        /// Runs loadMap once for each new form, whether it comes from a binding or from the setter.
        /// </summary>
        private static void MapFormChanged(BindableObject bindable, object oldValue,
                                                  object newValue)
        {
            ((AppMapView)bindable).loadMap();
        }


        /// <summary>
        /// Switches the device location layer and its locate button together; the setter writes
        /// straight to customMap, so that field must exist before any value is assigned.
        /// </summary>
        public bool ShowingUser
        {
            get { return (bool)GetValue(ShowingUserProperty); }
            set
            {
                SetValue(ShowingUserProperty, value);
                customMap.UiSettings.MyLocationButtonEnabled = value;
                customMap.MyLocationEnabled = value;
            }
        }

        public static readonly BindableProperty ShowingUserProperty=
          BindableProperty.Create("ShowingUser", typeof(bool), typeof(AppMapView), false,
                                BindingMode.TwoWay, null, ShowingUserChanged);

        /// <summary>
        /// Sends binding-driven changes through the setter so the map settings follow; the nested
        /// SetValue stores an equal value, so this callback does not fire again.
        /// </summary>
        private static void ShowingUserChanged(BindableObject bindable, object oldValue,
                                                  object newValue)
        {
            ((AppMapView)bindable).ShowingUser = (bool)newValue;
        }

        public ICommand PinSelectedCommand
        {
            get { return (ICommand)GetValue(PinSelectedCommandProperty); }
            set
            {
                SetValue(PinSelectedCommandProperty, value);
            }
        }

        public static readonly BindableProperty PinSelectedCommandProperty =
          BindableProperty.Create("PinSelectedCommand", typeof(ICommand), typeof(AppMapView), null,
                                BindingMode.TwoWay, null, PinSelectedCommandChanged);

        /// <summary>
        /// Reassigns the value that raised this callback; since it is equal to the stored one, no
        /// further change is raised.
        /// </summary>
        private static void PinSelectedCommandChanged(BindableObject bindable, object oldValue,
                                                  object newValue)
        {
            ((AppMapView)bindable).PinSelectedCommand = (ICommand)newValue;
        }

        SKLocationManager loc = SKLocationManager.Instance;
        /// <summary>
        /// Width and color given to every route polyline that loadMap draws.
        /// </summary>
        int StrokeWidth = 3;
        Color StrokeColor = Color.FromHex("#1b496b");
        /// <summary>
        /// Builds the map and wires its pin events without showing it, because Content is set only
        /// by loadMap; MyLocationEnabled copies ShowingUser, which still holds its default false
        /// here.
        /// </summary>
        public AppMapView()
        {
            InitializeComponent();
            customMap = new CustomMap
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MyLocationEnabled = this.ShowingUser,
            };
			customMap.OnPinSelected += CustomMap_OnPinSelected;
			// Forwards a selection only for pins with a non-negative PoiIndex; loadMap sets
			// PoiIndex only on POI markers.
			customMap.SelectedPinChanged += (sender, e) =>
			{
				CustomPin cp = GetCustomPin(e.SelectedPin);
                if(cp != null && cp.PoiIndex >= 0)
				    {
                    customMap.FirePinSelected(cp.PoiIndex);
					}
				};
        }

		/// <summary>
		/// Passes the POI index to PinSelectedCommand when a command is bound and CanExecute
		/// accepts that index; otherwise the tap is dropped.
		/// </summary>
		private void CustomMap_OnPinSelected(object sender, CustomMap.CustomMapPinSelectedEventArgs e)
		{
            if (PinSelectedCommand != null && PinSelectedCommand.CanExecute(e.PinIndex))
			{
                PinSelectedCommand.Execute(e.PinIndex);
			}
		}

        /// <summary>
        /// Rebuilds every overlay from MapForm. An exception outside the per-user loop stops the
        /// rebuild at that point and shows its message in a localized alert, and the method then
        /// still sets Content, so the map appears with whatever was added before the failure.
        /// </summary>
        public void loadMap()
        {
            // The map shows the current form only: what an earlier form added goes.
            customMap.Pins.Clear();
            customMap.Polylines.Clear();
            customMap.CustomPins.Clear();
            customMap.RouteCoordinates.Clear();
            try
            {
                // Holds route points only, so users and POIs never affect the camera fit below.
                List<double> latitudesList = new List<double>();
                List<double> longitudesList = new List<double>();

                if (MapForm.ShowRoutes)
                {
                    foreach (Route rt in MapForm.Routes)
                    {
                        string mapGpx = rt.MapGpx;

                        // Each route's GPX text is parsed into an ordered point list, and every
                        // point goes both into this route's RouteCoordinates entry and into the
                        // drawn polyline.
                        GPXLoader loader = new GPXLoader();
                        List<GPXTrack> listTrack = loader.LoadGPXTracksList(mapGpx);

                        List<Position> polylinePositions = new List<Position>();
                        Polyline polyline = new Polyline();
                        polyline.StrokeColor = StrokeColor;
                        polyline.StrokeWidth = StrokeWidth;

                        foreach (GPXTrack track in listTrack)
                        {
							polylinePositions.Add(track.getPosition());
							latitudesList.Add(track.getPosition().Latitude);
							longitudesList.Add(track.getPosition().Longitude);
							Position pp = new Position(track.getPosition().Latitude, track.getPosition().Longitude);
							polyline.Positions.Add(pp);
                        }
                        
                        // RouteCoordinates gets one list per route, an empty one when the GPX
                        // yields no points.
                        customMap.RouteCoordinates.Add(polylinePositions);
                        customMap.Polylines.Add(polyline);

                        // Start and end markers need at least one point; with exactly one, both
                        // sit at the same position and differ only by Tag and icon.
                        if (listTrack.Count > 0)
                        {
                            GPXTrack firstTrack = listTrack[0];

							CustomPin cpStart = new CustomPin()
							{
								Pin = new Pin
								{
                                    Type = PinType.Place,
									Position = firstTrack.getPosition(),
									Label = rt.Name,
                                    Tag = "START",
                                    Icon = DescriptorForIcon("Images.Pois.stop_from.png")
								},
                                Image="stop_from",
							};
                            customMap.CustomPins.Add(cpStart);
                            customMap.Pins.Add(cpStart.Pin);

							GPXTrack lastTrack = listTrack[listTrack.Count-1];

							CustomPin cpEnd = new CustomPin()
							{
								Pin = new Pin
								{
									Type = PinType.Place,
									Position = lastTrack.getPosition(),
									Label = rt.Name,
									Tag = "END",
									Icon = DescriptorForIcon("Images.Pois.stop_to.png")
								},
								Image = "stop_to",
							};
							customMap.CustomPins.Add(cpEnd);
							customMap.Pins.Add(cpEnd.Pin);

                        }

                    }
                }

                // Users lacking either coordinate are skipped, and a user whose marker cannot be
                // built is passed over without stopping the rest.
                if (MapForm.UserList != null)
                {
                    foreach (User usr in MapForm.UserList)
                    {
                        try
                        {
                            if (usr.Latitude == null || usr.Longitude == null) continue;

                            CustomPin userPin = new CustomPin()
							{
								Pin = new Pin
								{
									Type = PinType.Generic,
									Position = new Position((double)usr.Latitude, (double)usr.Longitude),
                                    Label = usr.FirstName,
                                    Tag = usr.Email,
                                    Icon = DescriptorForIcon("Images.pupino.png")
                                }
							};
							customMap.CustomPins.Add(userPin);
							customMap.Pins.Add(userPin.Pin);
						}
						catch (Exception)
                        {
                        }
                    }
                }

				if (MapForm.ShowPois)
				{
                    // Starts at -1 and rises before the coordinate check, so PoiIndex is the POI's
                    // position in MapForm.Pois even when earlier entries are skipped; for Pois [A
                    // without coordinates, B], B gets index 1.
                    int poiIndex = -1;
                    foreach (POI poi in MapForm.Pois)
					{
                        poiIndex++;
                        if (poi.Coordinates != null && poi.Coordinates.Lat != null && poi.Coordinates.Lng != null)
						{
							Position position = new Position((double)poi.Coordinates.Lat, (double)poi.Coordinates.Lng);
                            // Picks the embedded icon: a POI whose type ID is 3 uses pin_3, so the
                            // resource is Images.Pois.pin_3.png, while a POI with no type reuses
                            // stop_from.
                            String icon = "stop_from";
                            if(poi.Type != null) icon = "pin_" + poi.Type.ID.ToString();

                            CustomPin cp = new CustomPin()
							{
								Pin = new Pin
								{
									Type = PinType.Place,
									Position = position,
									Label = poi.Name,
                                    Tag = poi.ID,
                                    Icon = DescriptorForIcon("Images.Pois." + icon + ".png")
								},
								Image = icon,
                                PoiIndex = poiIndex,

							};
							customMap.CustomPins.Add(cp);
							customMap.Pins.Add(cp.Pin);
						}
					}
				}

                // Camera fit: the center is the midpoint of the route bounding box and the radius
                // is 0.45 times the great-circle length of its diagonal, so a 10 km diagonal gives
                // a 4.5 km radius. With no route points the current region is kept.
                if (latitudesList != null && latitudesList.Count > 0)
                {
					var minLat = latitudesList.Min();
					var maxLat = latitudesList.Max();
					var minLong = longitudesList.Min();
					var maxLong = longitudesList.Max();

					var fitLatitude = (minLat + maxLat) / 2;
					var fitLongitude = (minLong + maxLong) / 2;


                    var distance = DistanceCalculation.GeoCodeCalc.CalcDistance(minLat, minLong, maxLat, maxLong,
                                                                DistanceCalculation.GeoCodeCalcMeasurement.Kilometers);

                    MapSpan mapSpan = MapSpan.FromCenterAndRadius(new Position(fitLatitude, fitLongitude),
						Distance.FromKilometers(distance * 0.45));

					this.customMap.MoveToRegion(mapSpan, true);
                }

            }
			catch (Exception e)
			{
                UserDialogs.Instance.AlertAsync(e.Message, SKLocalization.Instance.localizedString("alert.error"), SKLocalization.Instance.localizedString("alert.close"));
			}

            // Reached both after success and after a caught failure, so the map is attached either
            // way.
            this.Content = customMap;
        }

        /// <summary>
        /// Loads an image embedded under the assembly name plus .Resources. plus icon, so
        /// Images.Pois.stop_to.png becomes AssemblyName.Resources.Images.Pois.stop_to.png. Any
        /// exception is logged and null returned, leaving that pin with a null Icon.
        /// </summary>
        public BitmapDescriptor DescriptorForIcon(string icon)
        {
            var assembly = Assembly.GetExecutingAssembly();

            try
            {
				string iconPath = assembly.GetName().Name + ".Resources." + icon;
                return BitmapDescriptorFactory.FromStream(assembly.GetManifestResourceStream(iconPath), icon);
            }
            catch (Exception ex)
            {
                SKLog.log(ex);
            }

            return null;
        }

        /// <summary>
        /// Matches the pin itself, so pins sharing coordinates still resolve to their own CustomPin.
        /// </summary>
        CustomPin GetCustomPin(Pin selectedPin) 
        {
            // Scans by reference, so a null pin, or one that loadMap did not build, yields null.
            if (selectedPin != null) 
            {
                foreach (var cp in customMap.CustomPins) 
                {
                    if (cp.Pin == selectedPin)
                        return cp;
                }
            }

            return null;
        }
        /// <summary>
        /// Great-circle distance helper that loadMap uses for the camera radius.
        /// </summary>
        private class DistanceCalculation
        {
            public static class GeoCodeCalc
            {
                /// <summary>
                /// Earth radii per unit; CalcDistance multiplies the central angle by the one
                /// matching the requested unit.
                /// </summary>
                public const double EarthRadiusInMiles = 3956.0;
                public const double EarthRadiusInKilometers = 6367.0;
                public static double ToRadian(double val) { return val * (Math.PI / 180); }
                public static double DiffRadian(double val1, double val2) { return ToRadian(val2) - ToRadian(val1); }

                public static double CalcDistance(double lat1, double lng1, double lat2, double lng2)
                {
                    // Without an explicit unit, the distance comes back in miles.
                    return CalcDistance(lat1, lng1, lat2, lng2, GeoCodeCalcMeasurement.Miles);
                }
                public static double CalcDistance(double lat1, double lng1, double lat2, double lng2, GeoCodeCalcMeasurement m)
                {
                    double radius = EarthRadiusInMiles;
                    if (m == GeoCodeCalcMeasurement.Kilometers) { radius = EarthRadiusInKilometers; }
                    // Haversine formula: the squared sine of half the latitude difference, plus
                    // the cosines of both latitudes times the squared sine of half the longitude
                    // difference, gives the squared half-chord; Math.Min caps it at 1 so rounding
                    // cannot push Asin out of its domain. The sign from DiffRadian does not matter
                    // because the sines are squared.
                    return radius * 2 * Math.Asin(Math.Min(1, Math.Sqrt((Math.Pow(Math.Sin((DiffRadian(lat1, lat2)) / 2.0), 2.0) + Math.Cos(ToRadian(lat1)) * Math.Cos(ToRadian(lat2)) * Math.Pow(Math.Sin((DiffRadian(lng1, lng2)) / 2.0), 2.0)))));
                }
            }

            public enum GeoCodeCalcMeasurement : int
            {
                Miles = 0,
                Kilometers = 1
            }
        }
    }
}
