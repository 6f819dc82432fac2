/*
 * Tests drive the app's Forms pages and map view on the Android layer. A class fixture starts an
 * in-process server and points LorvelordelloSpirito.BaseUrlSetting at the first URL it listens on.
 * It also gives SKCostants a fresh temporary base path, so tests share one server and one folder.
 * Start creates an activity that loads App inside MainLoop and waits for the home page. Tests walk
 * the logical tree with Descendants to find cells and labels, fetch routes and POIs from the
 * server through the client, and check bindings, navigation and map pins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.OS;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Command;
using FormsApp.Core.GPX;
using FormsApp.Core.Maps;
using FormsApp.Pages;
using FormsApp.ViewModels;
using FormsApp.Views;
using Microsoft.AspNetCore.Builder;
using TaltaDex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// The app's views, its resources and map parts, with the app started as MainActivity starts it and the replacement
    /// server in-process.
    /// </summary>
    [Collection("Forms")]
    public class FormsAppViewsTests : IClassFixture<FormsAppViewsTests.AppFixture>
    {
        public class ViewsActivity : FormsAppCompatActivity
        {
            protected override void OnCreate(Bundle bundle)
            {
                base.OnCreate(bundle);
                // Forms.Init runs before LoadApplication, so App builds its pages on an
                // initialised platform.
                Forms.Init(this, bundle);
                LoadApplication(new App());
            }
        }

        public class AppFixture : IDisposable
        {
            /// <summary>
            /// Built with the fixture, so every test of the class talks to this one server until
            /// Dispose stops it.
            /// </summary>
            public readonly WebApplication Server = global::Server.ReplacementServer.Start();

            public AppFixture()
            {
                // Set before any test builds a client or an App, so both read the server's address
                // rather than a default.
                Environment.SetEnvironmentVariable(LorvelordelloSpirito.BaseUrlSetting, Server.Urls.First());
                // The GUID gives each fixture run its own folder, so files left by earlier runs
                // are never seen.
                SKCostants.BasePath = Path.Combine(Path.GetTempPath(), "views-tests-" + Guid.NewGuid());
            }

            public void Dispose() { Server.StopAsync().Wait(); }

            public NavigationPage Start()
            {
                // The context is static and created only once; later Start calls reuse it.
                if (Android.App.Application.Context == null)
                    Android.App.Application.Context = new Android.App.Application();
                // Drops work queued by a previous test before this activity is created.
                MainLoop.Clear();
                var activity = new ViewsActivity();
                MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
                var nav = (NavigationPage)Application.Current.MainPage;
                // Fails the test if the home page never becomes current; RunUntilIdle then lets
                // its pending layout and binding work finish, so its cells exist.
                Assert.True(MainLoop.RunUntil(() => nav.CurrentPage is AppHomePage));
                MainLoop.RunUntilIdle();
                return nav;
            }
        }

        readonly AppFixture app;

        public FormsAppViewsTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Depth-first, each parent before its own children. For a page holding a layout with two
        /// labels, it yields the layout, then the first label, then the second. Only logical
        /// children are visited.
        /// </summary>
        internal static IEnumerable<Element> Descendants(Element e)
        {
            foreach (Element child in ((IElementController)e).LogicalChildren)
            {
                yield return child;
                foreach (Element d in Descendants(child))
                    yield return d;
            }
        }

        [Fact]
        public void HomeMenuCell_TapHandsItsCellToTheHomeCommand()
        {
            NavigationPage nav = app.Start();
            List<AppMenuCellView> cells = Descendants(nav.CurrentPage).OfType<AppMenuCellView>().ToList();
            Assert.Equal(new[] { "A piedi", "In bici", "Regioni", "Natura e cultura", "Il progetto", "I miei preferiti" },
                         cells.Select(c => ((AppMenuCellViewModel)c.BindingContext).CellTitle));

            // Index 1 is the "In bici" cell; its tap must lead to a roadmap page searching by
            // BIKE.
            MainLoop.Run(() => ((TapGestureRecognizer)cells[1].GestureRecognizers[0]).SendTapped(cells[1]));
            Assert.True(MainLoop.RunUntil(() => nav.CurrentPage is AppRoadmapPage));
            var roadmaps = (AppRoadmapViewModel)nav.CurrentPage.BindingContext;
            Assert.Equal(AppRoadmapViewModel.RoadmapSearchBy.BIKE, roadmaps.SearchBy);
            // The list fills from the server after navigation, so the test waits for at least one
            // item instead of checking at once.
            Assert.True(MainLoop.RunUntil(() => roadmaps.DataSource != null && roadmaps.DataSource.Count > 0));
            MainLoop.RunUntilIdle();
        }

        [Fact]
        public void Cells_ShowTheirModelThroughTheAppConverters()
        {
            app.Start();
            var lc = "it";
            var client = new LorvelordelloSpirito();
            // .Result blocks until the server answers.
            Route route = new RouteOperations(client).GetAsync(lc, 1011, null).Result.ResponseData;
            route.Position = 1;

            var cell = new AppStopCellView { BindingContext = route };
            List<string> texts = Descendants(cell.View).OfType<Label>().Select(l => l.Text).ToList();
            // Position 1 shows as "02", one past the position and padded to two digits; the hours
            // use a comma as decimal separator.
            Assert.Equal(new[] { "02", "Da Borgo Larice al Ponte Vecchio", "4 Km", "1,33333 H", "▲ 110 m" }, texts);
            Assert.True(Descendants(cell.View).OfType<BoxView>().All(b => b.IsVisible));
        }

        [Fact]
        public void MapView_PinsTheRouteEndsAndPois_AndForwardsOnlyPoiSelections()
        {
            var lc = "it";
            var client = new LorvelordelloSpirito();
            Route route = new RouteOperations(client).GetAsync(lc, 1011, null).Result.ResponseData;
            IList<POI> pois = new Poi(client).GetByRoadmapAsync(lc, 101, null).Result.ResponseData;
            XNamespace gpx = "http://www.topografix.com/GPX/1/1";
            List<XElement> trkpts = XDocument.Load(route.MapGpx).Descendants(gpx + "trkpt").ToList();

            var selected = new List<object>();
            var view = new AppMapView { PinSelectedCommand = new Command(o => selected.Add(o)) };
            // Set through the bindable property, the way a binding would set it.
            view.SetValue(AppMapView.MapFormProperty, new AppNavigatorForm(null, true, new List<Route> { route }, true, pois));
            var map = (CustomMap)view.Content;

            Assert.Equal(trkpts.Count, map.Polylines.Single().Positions.Count);
            Assert.Equal((double)trkpts[0].Attribute("lat"), map.Polylines[0].Positions[0].Latitude);
            // The two route ends come first, tagged START and END, then one pin per POI tagged
            // with its ID. Their custom pins carry PoiIndex -1, -1, then 0, 1, 2 and so on.
            Assert.Equal(new[] { "START", "END" }.Concat(pois.Select(p => (object)p.ID)), map.Pins.Select(p => p.Tag));
            Assert.Equal(new[] { -1, -1 }.Concat(Enumerable.Range(0, pois.Count)), map.CustomPins.Select(c => c.PoiIndex));

            map.SelectedPin = map.Pins[0];
            // Pins[0] is START with PoiIndex -1 and forwards nothing. Pins[4] is the third POI, so
            // the command receives its PoiIndex, 2.
            map.SelectedPin = map.Pins[4];
            Assert.Equal(new object[] { 2 }, selected);

            // A form assigned in code loads the map once.
            int added = 0;
            ((System.Collections.Specialized.INotifyCollectionChanged)map.Pins).CollectionChanged += (s, e) => added += e.NewItems?.Count ?? 0;
            view.MapForm = new AppNavigatorForm(null, true, new List<Route> { route }, false, pois);
            // A second load would raise the count above two.
            Assert.Equal(2, added);
        }

        [Fact]
        public void GpxLoader_WithoutATrack_GivesNoPoints()
        {
            // A null track gives an empty list rather than an exception.
            Assert.Empty(new GPXLoader().LoadGPXTracksList(null));
        }
    }
}
