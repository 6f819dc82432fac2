/*
 * Drives the app's roadmap screens through MainActivity the way a user would. Each test starts its
 * own server and storage folder and signs in or not through the saved login. It then taps menu
 * cells, list rows, pickers and buttons on the main loop and reads back pages, view models, labels
 * and maps. Every action goes through Do or Click. Do waits until the wanted page shows with no
 * dialog open, so an alert left on screen fails the wait. The later tests stop the server or hold
 * its answers to check how the screens behave when data is missing or late.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.App;
using Android.OS;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Maps;
using FormsApp.Droid;
using FormsApp.Pages;
using FormsApp.ViewModels;
using FormsApp.Views;
using Microsoft.AspNetCore.Builder;
using TaltaDex;
using TaltaDex.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xunit;
using static FormsApp.Tests.FormsAppViewsTests;

namespace FormsApp.Tests
{
    /// <summary>
    /// The roadmap screens as a user goes through them from the home menu: the list with its filters, the roadmap detail
    /// with its tabs and map, the route detail, the navigator and the map page; the app started as MainActivity starts it,
    /// with the replacement server in-process.
    /// </summary>
    [Collection("Forms")]
    public class RoadmapScreensTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets its own
        /// server. Several tests stop it midway.
        /// </summary>
        readonly WebApplication server = Server.ReplacementServer.Start();
        MainActivity activity;

        public RoadmapScreensTests()
        {
            // Each test gets its own storage folder, so files left by one test are not read by the
            // next.
            SKCostants.BasePath = Path.Combine(Path.GetTempPath(), "roadmap-screens-" + Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            // Work still queued on the main loop runs before the server stops, so it does not hit
            // a closed server after the test ends.
            MainLoop.RunUntilIdle();
            server.StopAsync().Wait();
            // The navigator tests set the permission and location variables. Clearing them here
            // keeps them from carrying over to the next test.
            foreach (string setting in new[] { "LORVELOR_BASE_URL", "ANDROID_PERMISSIONS_GRANTED", "ANDROID_LOCATION" })
                Environment.SetEnvironmentVariable(setting, null);
        }

        Page Page { get { return activity.CurrentPage; } }

        // The app at its home menu; with a user, signed in as the saved login does it.
        void Start(string user = null)
        {
            // The token is cleared so that, with a user, sign-in has to go through the saved
            // username and password, and without one nothing can sign in.
            SKProperties.SetValue("TokenString", null);
            SKProperties.SetValue("Username", user);
            SKProperties.SetValue("Password", user == null ? null : "<PASSWORD>");
            activity = AppStartTests.Start(server.Urls.First());
            Assert.True(AppStartTests.ShowsHome(activity));
            // Waits until the signed-in state matches the argument: a user present when a name was
            // given, none otherwise.
            Assert.True(MainLoop.RunUntil(() => (user != null) == (AppSingleton.Instance.LorvelorUser != null)));
        }

        // Does what a user does, then waits for the page the condition wants, the app done with its work.
        void Do(Action action, Func<bool> until)
        {
            MainLoop.Run(action);
            // Dialog.Top == null also fails the wait while an alert is open. That is why the
            // server-gone test opens its list row with MainLoop.Run and answers the alert itself.
            Assert.True(MainLoop.RunUntil(() => until() && Dialog.Top == null, 20000));
            MainLoop.RunUntilIdle();
        }

        void Click(ICommand command, string parameter = null)
        {
            // Picks the first button bound to the command. With a parameter, its CommandParameter
            // must also be that string; this is how the tab buttons sharing TabSelectCommand are
            // told apart.
            var button = Descendants(Page).OfType<Button>().First(b => b.Command == command && (parameter == null || (string)b.CommandParameter == parameter));
            MainLoop.Run(() => button.SendClicked());
        }

        T Vm<T>() { return (T)Page.BindingContext; }

        IEnumerable<string> Labels() { return Descendants(Page).OfType<Label>().Select(l => l.Text); }

        /// <summary>
        /// Single throws unless the page holds exactly one map view.
        /// </summary>
        CustomMap Map() { return (CustomMap)Descendants(Page).OfType<AppMapView>().Single().Content; }

        static IEnumerable<string> Names(IEnumerable items)
        {
            // Anything that is not a Roadmap, Route or POI is cast to News, so any other item type
            // throws.
            return items.Cast<object>().Select(i => i is Roadmap r ? r.Name : i is Route t ? t.Name : i is POI p ? p.Name : ((News)i).Title);
        }

        void OpenRoadmaps()
        {
            var cell = Descendants(Page).OfType<AppMenuCellView>().First();
            // Tapping the first menu cell opens the roadmap list. A non-null DataSource marks its
            // first load as done.
            Do(() => ((TapGestureRecognizer)cell.GestureRecognizers[0]).SendTapped(cell), () => Page is AppRoadmapPage && Vm<AppRoadmapViewModel>().DataSource != null);
        }

        // The foot list's first roadmap (Sentiero delle Malghe), its detail loaded.
        void OpenDetail()
        {
            OpenRoadmaps();
            var list = Descendants(Page).OfType<ListView>().Single();
            // MapForm being set marks the detail as loaded, which happens later than the page
            // appearing.
            Do(() => list.SelectedItem = Vm<AppRoadmapViewModel>().DataSource[0], () => Page is AppRoadmapDetailPage && Vm<AppRoadmapDetailViewModel>().MapForm != null);
        }

        void OpenRoute()
        {
            OpenDetail();
            // Tab 0 is the routes tab, and its list is then the only ListView on the page.
            Click(Vm<AppRoadmapDetailViewModel>().TabSelectCommand, "0");
            var list = Descendants(Page).OfType<ListView>().Single();
            Do(() => list.SelectedItem = Vm<AppRoadmapDetailViewModel>().Routes[0], () => Page is AppRouteDetailPage && Vm<AppRouteDetailViewModel>().DetailRoute != null);
        }

        [Fact]
        public void FootCell_ListsTheRoadmapsOnFoot_FiltersNarrowThem_AndTheBikeSwitchListsTheBikeOnes()
        {
            Start();
            OpenRoadmaps();
            var vm = Vm<AppRoadmapViewModel>();
            var pickers = Descendants(Page).OfType<Picker>().ToList();
            // Remembers the shown list and waits until the view model replaces it. Each search
            // must therefore set a new collection; refilling the same instance would make Do time
            // out.
            Func<Action, IEnumerable<string>> search = choice =>
            {
                var shown = vm.DataSource;
                Do(choice, () => vm.DataSource != shown);
                return Names(vm.DataSource);
            };

            Assert.Equal(new[] { "Sentiero delle Malghe", "Anello dei Castelli" }, Names(vm.DataSource));
            Assert.Contains("2 itinerari", Labels());
            // Index 2 on the third picker keeps only Anello dei Castelli. The first picker at 1
            // then empties the list. Back at 0, it shows Anello again because the third picker's
            // choice still holds.
            Assert.Equal(new[] { "Anello dei Castelli" }, search(() => pickers[2].SelectedIndex = 2));
            Assert.Empty(search(() => pickers[0].SelectedIndex = 1));
            Assert.Contains("0 itinerari", Labels());
            Assert.Equal(new[] { "Anello dei Castelli" }, search(() => pickers[0].SelectedIndex = 0));
            // The bike switch lists Ciclovia dei Vigneti, and index 5 on the second picker then
            // leaves nothing.
            Assert.Equal(new[] { "Ciclovia dei Vigneti" }, search(() => Click(vm.BikeCommand)));
            Assert.Empty(search(() => pickers[1].SelectedIndex = 5));
        }

        [Fact]
        public void RoadmapDetail_ShowsItsTabsAndMap_AndARouteWithoutSessionOpensTheAccessPage()
        {
            Start();
            OpenDetail();
            var vm = Vm<AppRoadmapDetailViewModel>();
            var web = Descendants(Page).OfType<WebView>().Single();
            // Reads the HTML the detail page sets on its web view. Tabs 2 and 3 replace it.
            Func<string> html = () => ((HtmlWebViewSource)web.Source).Html;

            Assert.Contains("da Borgo Larice a Malga Alta", Labels());
            Assert.Contains("8.5 km nella zona Valle del Larice", html());
            Assert.Contains("In auto fino a Borgo Larice", html());
            // Tabs 0, 1 and 4 swap DataSource to routes, points of interest and news. Tabs 2 and 3
            // show text in the web view instead.
            Click(vm.TabSelectCommand, "0");
            Assert.Equal(new[] { "Da Borgo Larice al Ponte Vecchio", "Dal Ponte Vecchio a Malga Alta" }, Names(vm.DataSource));
            Assert.Contains("2 tappe", Labels());
            Click(vm.TabSelectCommand, "1");
            Assert.Equal(new[] { "Chiesa di San Rocco", "Trattoria del Ponte", "Cascata del Larice" }, Names(vm.DataSource));
            Click(vm.TabSelectCommand, "2");
            Assert.True(web.IsVisible);
            Assert.Contains("Dove mangiare</i> lungo il percorso", html());
            Click(vm.TabSelectCommand, "3");
            Assert.Contains("Dove dormire</i>.", html());
            Click(vm.TabSelectCommand, "4");
            Assert.Equal(new[] { "Festa della transumanza" }, Names(vm.DataSource));

            var mapView = Descendants(Page).OfType<AppMapView>().Single();
            // The map stays hidden until ToggleCommand.
            Assert.False(mapView.IsVisible);
            Click(vm.ToggleCommand);
            Assert.True(mapView.IsVisible);
            // The map holds one polyline per route and two pins per route, each pin labelled with
            // its route's name.
            Assert.Equal(2, Map().Polylines.Count);
            Assert.Equal(new[] { "Da Borgo Larice al Ponte Vecchio", "Da Borgo Larice al Ponte Vecchio", "Dal Ponte Vecchio a Malga Alta", "Dal Ponte Vecchio a Malga Alta" },
                         Map().Pins.Select(p => p.Label));

            Click(vm.TabSelectCommand, "0");
            var list = Descendants(Page).OfType<ListView>().Single();
            // Signed out, opening a route leads to the access page instead of the route detail.
            Do(() => list.SelectedItem = vm.Routes[0], () => Page is AppUserAccessPage);
        }

        [Fact]
        public void RouteDetail_MovesAlongTheRoadmapWithItsMap_AndOpensAPoi()
        {
            Start("walker.test@app.example");
            OpenRoute();
            var vm = Vm<AppRouteDetailViewModel>();
            // First point of route 1011's track, kept to compare after Next and Prev.
            Position start = Map().Polylines.Single().Positions[0];

            foreach (string shown in new[] { "01", "Da Borgo Larice al Ponte Vecchio", "4 Km", "▲ 110 m" })
                Assert.Contains(shown, Labels());
            // Next moves to the roadmap's second route, 1012, and the map swaps to that route's
            // pins and track.
            Do(() => Click(vm.NextCommand), () => vm.DetailRoute.ID == 1012);
            Assert.Contains("02", Labels());
            Assert.Equal(new[] { "Dal Ponte Vecchio a Malga Alta", "Dal Ponte Vecchio a Malga Alta" }, Map().Pins.Select(p => p.Label));
            Assert.NotEqual(start, Map().Polylines.Single().Positions[0]);
            // Prev brings back route 1011, with its first point and two pins again.
            Do(() => Click(vm.PrevCommand), () => vm.DetailRoute.ID == 1011);
            Assert.Equal(start, Map().Polylines.Single().Positions[0]);
            Assert.Equal(2, Map().Pins.Count);

            var list = Descendants(Page).OfType<ListView>().Single();
            // Selecting the route's first point of interest opens its detail page.
            Do(() => list.SelectedItem = vm.DetailRoute.PointOfInterest[0], () => Page is AppPoiDetailPage);
            Assert.Contains("Chiesa di San Rocco", Labels());
        }

        [Fact]
        public void Navigator_ShowsTheOthersOnTheRoute_AndSharesTheOwnPositionWhileOpen()
        {
            // The location variable is read as latitude, longitude: 46.105,9.41 is checked below
            // as Latitude 46.105.
            Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED", "true");
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "46.105,9.41");
            Start("walker.test@app.example");
            OpenRoute();
            var users = new Users(new LorvelordelloSpirito());
            // Asks the server, on every call, whether the signed-in user is listed on route 1011.
            Func<User> walker = () => users.GetTravelingByRoute("it", 1011).ResponseData.SingleOrDefault(u => u.Email == "walker.test@app.example");

            // Opening the navigator shows the other travellers on the route and also sends the
            // user's own position. The wait ends only once the server lists the user.
            Do(() => Click(Vm<AppRouteDetailViewModel>().NavigatorCommand), () => Page is AppNavigatorPage && walker() != null);
            // The map shows one other user's pin and leaves out another's.
            Assert.Contains("Anna", Map().Pins.Select(p => p.Label));
            Assert.DoesNotContain("Walter", Map().Pins.Select(p => p.Label));
            Assert.Equal(46.105, walker().Latitude);

            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "46.11,9.42");
            var device = (Android.Locations.LocationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService);
            // A new device position reaches the server while the navigator is open: latitude 46.11
            // and longitude 9.42 from the updated variable.
            Do(() => device.PositionChanged(), () => walker()?.Latitude == 46.11);
            Assert.Equal(9.42, walker().Longitude);

            // Going back takes the user off the route on the server.
            Do(() => Click(Vm<AppNavigatorViewModel>().BackCommand), () => Page is AppRouteDetailPage && walker() == null);
        }

        [Fact]
        public void Navigator_WithTheServerGone_GoesOnAndBack()
        {
            Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED", "true");
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "46.105,9.41");
            Start("walker.test@app.example");
            OpenRoute();
            Do(() => Click(Vm<AppRouteDetailViewModel>().NavigatorCommand), () => Page is AppNavigatorPage);
            // The server stops after the navigator has opened, so the next position upload and the
            // back step find no server.
            server.StopAsync().Wait();

            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "46.11,9.42");
            var device = (Android.Locations.LocationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService);
            // The condition is always true, so the wait only requires that no alert is left open
            // after the failed upload.
            Do(() => device.PositionChanged(), () => true);
            Do(() => Click(Vm<AppNavigatorViewModel>().BackCommand), () => Page is AppRouteDetailPage);
        }

        [Fact]
        public void MapButtonOfTheRoadmapList_OpensMapPage_WithTheFirstRoadmapsTrackAndItsEnds_TheUserStaysSignedOut()
        {
            Start();
            OpenRoadmaps();
            Map map = null;
            // The map page adds its pins after it shows, so the wait polls until two are there. It
            // also keeps the map for the checks below.
            Do(() => Click(Vm<AppRoadmapViewModel>().ShowMapCommand), () => (map = (Page as MapPage)?.Content as Map)?.Pins.Count == 2);

            var track = map.Polylines.Single().Positions;
            Assert.True(track.Count > 2);
            Assert.Equal(new[] { "START", "END" }, map.Pins.Select(p => p.Label));
            // START and END sit on the first and last points of the track.
            Assert.Equal(new[] { track[0], track[track.Count - 1] }, map.Pins.Select(p => p.Position));
            // Opening the map does not sign the user in.
            Assert.False(AppSingleton.Instance.IsSessionValid());
        }

        // The server goes away once the list is shown: the roadmap detail tells it and its routes tab counts none, the map
        // page tells it too.
        [Fact]
        public void ServerGone_RoadmapDetailAndMapPageTellTheError()
        {
            Start();
            OpenRoadmaps();
            server.StopAsync().Wait();
            var list = Descendants(Page).OfType<ListView>().Single();

            // MainLoop.Run rather than Do, because the alert stays open until chosen and Do would
            // wait for it to close.
            MainLoop.Run(() => list.SelectedItem = Vm<AppRoadmapViewModel>().DataSource[0]);
            var alert = AppStartTests.WaitForAlert();
            MainLoop.Run(() => alert.Choose(0));
            Click(Vm<AppRoadmapDetailViewModel>().TabSelectCommand, "0");
            // The detail still opens after the alert, with no routes loaded.
            Assert.Contains("0 tappe", Labels());

            Do(() => Click(Vm<AppBaseViewModel>().BackCommand), () => Page is AppRoadmapPage);
            Click(Vm<AppRoadmapViewModel>().ShowMapCommand);
            // The map button shows an alert titled Errore, and the app stays on the map page.
            Assert.Equal("Errore", AppStartTests.WaitForAlert()?.Title);
            Assert.IsType<MapPage>(Page);
        }

        internal class HeldClient : LorvelordelloSpirito
        {
            /// <summary>
            /// Swaps in an HttpClient whose handler lets each request go only once hold's task for
            /// that request ends.
            /// </summary>
            public HeldClient(Func<HttpRequestMessage, Task> hold) { HttpClient = new HttpClient(new HoldingHandler(hold)); }
        }

        class HoldingHandler : DelegatingHandler
        {
            readonly Func<HttpRequestMessage, Task> hold;
            public HoldingHandler(Func<HttpRequestMessage, Task> hold) : base(new HttpClientHandler()) { this.hold = hold; }
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
            {
                // ContinueWith starts the real send once the hold task ends, whatever its outcome.
                // Unwrap turns the nested task into the response task.
                return hold(request).ContinueWith(t => base.SendAsync(request, token)).Unwrap();
            }
        }

        // Two filter changes in a row, their answers in either order: the list shows the second one's, busy until it came.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void FilterChangesInARow_ShowTheLastOnesResult(int answeredFirst)
        {
            Start();
            OpenRoadmaps();
            var vm = Vm<AppRoadmapViewModel>();
            var pickers = Descendants(Page).OfType<Picker>().ToList();
            var answers = new[] { new TaskCompletionSource<bool>(), new TaskCompletionSource<bool>() };
            int searches = 0;
            // Set after the list's first load, so only the two searches below are held. Each
            // search takes the next answer in order, so answers must hold a slot for every search
            // the screen starts.
            AppSingleton.Instance.apiClient = new HeldClient(r => r.RequestUri.AbsolutePath.EndsWith("/roadmap/search") ? answers[Interlocked.Increment(ref searches) - 1].Task : Task.CompletedTask);

            // The first change keeps Anello dei Castelli and the second empties the list, as the
            // foot cell test shows.
            MainLoop.Run(() => pickers[2].SelectedIndex = 2);
            MainLoop.Run(() => pickers[0].SelectedIndex = 1);
            answers[answeredFirst].SetResult(true);
            MainLoop.RunUntilIdle();
            // With answeredFirst 0, the later search is still out, so the view model stays busy.
            // With 1, the later search has answered and busy is already off, though the first is
            // still pending.
            Assert.Equal(answeredFirst == 0, vm.IsBusy);
            answers[1 - answeredFirst].SetResult(true);
            MainLoop.RunUntilIdle();

            // Whichever order the answers arrive in, the list ends as the second search left it:
            // empty.
            Assert.Empty(vm.DataSource);
            Assert.False(vm.IsBusy);
        }
    }
}
