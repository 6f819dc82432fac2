/*
 * Shows a styled Google map with one route drawn on it. The constructor builds the XAML part and
 * then calls loadGoogleMap. That method replaces the page content with a new map and awaits the
 * login. It then searches roadmaps with appI.lc and the session token, and loads the GPX file of
 * the first route of the first result. Each loaded track adds one vertex to a red polyline, and
 * the first and last tracks get START and END pins whose icons DescriptorForIcon reads from
 * embedded resources. With no tracks, the camera falls back to the device's last location.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

using System.Reflection;
using System.Collections.Generic;

using TaltaDex;

using FormsApp.Core.Maps;
using FormsApp.Core.GPX;

using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;

namespace FormsApp.Pages
{
	public partial class MapPage : AppContentPageBase
	{
		CustomMap customMap;
		/// <summary>
		/// Shared session state: lc, TokenString and apiClient feed the roadmap search below.
		/// </summary>
		AppSingleton appI = AppSingleton.Instance;
        /// <summary>
        /// Its lastLocation is the camera fallback when the route yields no tracks.
        /// </summary>
        SKLocationManager loc = SKLocationManager.Instance;

        public MapPage()
        {
			InitializeComponent();

            // The login that loadGoogleMap starts uses the user's own stored account, if any.
			loadGoogleMap();
        }

        /// <summary>
        /// Being async void, the constructor does not wait for it, and its exceptions cannot reach
        /// the caller, so the catch block below is the only error handling.
        /// </summary>
        public async void loadGoogleMap()
        {
            // The new map replaces whatever InitializeComponent put in Content, so the XAML layout
            // is not shown once this runs.
            Map map = new Map();
			map.MapStyle = MapStyle.FromJson(DorviNor.Helpers.StringResourceExtension.GetStringFromResource("Styles.MapStyle.json"));

			Content = map;

            try
            {
                // Login
                await appI.ValidLogin();
                
                // A default search object: no filters are set before it is sent.
                var roadmapSearch = new RoadmapSearch();

                // Get roadmaps
                SKLog.debug($"PostRoadmapSearch");
                SKLog.debug("appI.lc: " + appI.lc);
                SKLog.debug("appI.TokenString set: " + !string.IsNullOrEmpty(appI.TokenString));
                SKLog.debug("filters: " + Newtonsoft.Json.JsonConvert.SerializeObject(roadmapSearch));

                RoadmapListResponse roadmapResult = await new RoadmapOperations(appI.apiClient)
                                                      .SearchAsync(appI.lc, roadmapSearch, appI.TokenString);


                // Check for result
                SKLog.debug(Newtonsoft.Json.JsonConvert.SerializeObject(roadmapResult));

                // An empty result leaves the styled map with no route and no camera move; a null
                // ResponseData or Routes throws and ends in the catch block.
                if(roadmapResult.ResponseData.Count > 0) 
                {
                    Roadmap roadmap = roadmapResult.ResponseData[0];

                    if(roadmap.Routes.Count > 0) 
                    {
                        // Only the first route of the first roadmap is drawn; its MapGpx value is
                        // passed to the loader as a file path.
                        String trackFilePath = roadmap.Routes[0].MapGpx;

                        // Load Routes
                        GPXLoader parser = new GPXLoader();

    					List<GPXTrack> tracks = parser.LoadGPXTracksList(trackFilePath);

                        Polyline polyline = new Polyline();
                        polyline.StrokeColor = Color.Red;
                        polyline.StrokeWidth = 2;

                        foreach (GPXTrack track in tracks)
                        {
                            // Vertices follow list order, so the line joins the tracks in the
                            // order the loader returned them.
                            Position p = new Position(track.getPosition().Latitude, track.getPosition().Longitude);
                            polyline.Positions.Add(p);

                        }



                        // The polyline is added even when it has no vertices.
                        map.Polylines.Add(polyline);


                        if(tracks.Count > 0) {
                            GPXTrack aTrack = tracks[0];
                            // The camera is centred on the first track with a 1-mile radius, and
                            // true makes the move animated.
                            map.MoveToRegion(MapSpan.FromCenterAndRadius(
                                            new Position(aTrack.getPosition().Latitude, 
                                                        aTrack.getPosition().Longitude), 
                                                    Distance.FromMiles(1)),true);


                            Pin pinStart = new Pin { Type = PinType.SavedPin,
                                        Position = new Position(aTrack.getPosition().Latitude, 
                                                                aTrack.getPosition().Longitude),
                                        Label="START", 
                                        Icon=DescriptorForIcon("Images.Pois.stop_from.png"),
                                                     Tag="START"
                            };

                            map.Pins.Add(pinStart);

                            // With exactly one track only the START pin is placed, since start and
                            // end would coincide.
                            if(tracks.Count > 1) {
                                GPXTrack aTrackEnd = tracks[tracks.Count-1];

                                Pin pinEnd = new Pin { Type = PinType.SavedPin,
                                        Position = new Position(aTrackEnd.getPosition().Latitude, 
                                                                aTrackEnd.getPosition().Longitude),
                                        Label="END", 
                                        Icon=DescriptorForIcon("Images.Pois.stop_to.png"),
                                    Tag="END"
                                };

                            map.Pins.Add(pinEnd);
                            }

                        
                        } else {

                            if(loc.lastLocation != null)
                            {
                                map.MoveToRegion(MapSpan.FromCenterAndRadius(
                                            new Position(loc.lastLocation.latitude, loc.lastLocation.longitude), 
                                                        Distance.FromMiles(1)),true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed login, search or track load is told to the user; the map stays as it is.
                SKLog.log(e);
                DisplayAlert(SKLocalization.Instance.localizedString("alert.error"), e.Message, SKLocalization.Instance.localizedString("alert.close"));
            }

        }

		public BitmapDescriptor DescriptorForIcon(string icon)
        {
			Assembly assembly = typeof(MapPage).Assembly; 

            try 
            {
                // The resource name is the assembly name, then ".Resources.", then the given path;
                // for example "Images.Pois.stop_to.png" becomes "<assembly
                // name>.Resources.Images.Pois.stop_to.png".
                String iconFullPath = assembly.GetName().Name+".Resources."+icon;
				return BitmapDescriptorFactory.FromStream(assembly.GetManifestResourceStream(iconFullPath), icon);
            } 
            catch(Exception e) 
            {
                SKLog.log(e);
            }
			// Reached only after a failure, which is logged, so the pin is created with a null
			// icon.
			return null;
		}
    }
}
