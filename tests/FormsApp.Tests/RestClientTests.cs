/*
 * Exercises the REST client's operation classes against a server that the fixture starts in the
 * test process. One server is shared by every test in the class. The constructor points a new
 * client at the server's first listening URL. Each test wraps that client in the operation class
 * it needs and checks what the server answers. Tests that need a session get a token through
 * Token, which logs in with the stored credentials. Registration, positions and favourites write
 * to that same server, which the other tests read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// The REST client's operation groups, called as the app calls them, against the replacement server started in-process.
    /// </summary>
    public class RestClientTests : IClassFixture<RestClientTests.ServerFixture>
    {
        /// <summary>
        /// xUnit builds one fixture for the test class and disposes it after the last test, so the
        /// server starts only once. Dispose blocks on StopAsync, so the server is down before the
        /// run goes on.
        /// </summary>
        public class ServerFixture : IDisposable
        {
            public readonly WebApplication App = Server.ReplacementServer.Start();
            public void Dispose() { App.StopAsync().Wait(); }
        }

        const string lc = "it";
        const string Email = "walker.test@app.example", Password = "<PASSWORD>";
        readonly LorvelordelloSpirito client;

        public RestClientTests(ServerFixture server)
        {
            // First() throws if the app listens on no URL. Each test instance gets its own client,
            // but all of them reach the same server.
            client = new LorvelordelloSpirito { BaseUri = new Uri(server.App.Urls.First()) };
        }

        async Task<string> Token()
        {
            // Logs in with the stored credentials and returns the token string. A refused login
            // has null ResponseData, as LoginChecksTheStoredCredentials shows, so this line would
            // throw instead of returning.
            return (await new Users(client).LoginAsync(lc, Email, Password, "device", "Android")).ResponseData.TokenString;
        }

        [Fact]
        public async Task CategoriesGiveTheHomeMenuAndRegions()
        {
            var all = await new CategoryOperations(client).GetAsync(lc);
            // IDs come back in the server's order: 55, 56, 65. The first is the one opened below
            // as the home menu.
            Assert.Equal(new int?[] { 55, 56, 65 }, all.ResponseData.Select(c => c.ID));
            var home = await new CategoryOperations(client).Get1Async(lc, 55);
            Assert.Equal(6, home.ResponseData.Documents.Count);
            Assert.EndsWith("/files/images/foot.png", home.ResponseData.Documents[0].MainImage);
            // 562 is not among the top-level IDs, yet it loads by ID. It is the region that the
            // roadmap search filters on with Region = 562.
            var region = await new CategoryOperations(client).Get1Async(lc, 562);
            Assert.Equal("Colline del Sole", region.ResponseData.Name);
        }

        [Fact]
        public async Task DocumentIsFoundOrReportsAnError()
        {
            var doc = await new Doc(client).GetAsync(lc, 2979);
            Assert.Equal("Il progetto", doc.ResponseData.Title);
            Assert.Contains(doc.ResponseData.Images, i => i.Type == (int)Image.TypeEnum.Partner);
            // An unknown ID does not throw. The response carries null data and a non-empty error
            // message, and callers have to check for these.
            var missing = await new Doc(client).GetAsync(lc, 1);
            Assert.Null(missing.ResponseData);
            Assert.False(string.IsNullOrEmpty(missing.ErrorMessage));
        }

        [Fact]
        public async Task LoginChecksTheStoredCredentials()
        {
            var refused = await new Users(client).LoginAsync(lc, Email, "wrong", "device", "Android");
            Assert.False(string.IsNullOrEmpty(refused.ErrorMessage));
            Assert.Null(refused.ResponseData);
            var user = await new Users(client).LoginAsync(lc, Email, Password, "device", "Android");
            Assert.True(string.IsNullOrEmpty(user.ErrorMessage));
            Assert.False(string.IsNullOrEmpty(user.ResponseData.TokenString));
        }

        [Fact]
        public async Task RegistrationThenGetByEmailAndLogin()
        {
            // A save whose first argument is null creates a user. The server hands back an ID and
            // a token.
            var saved = await new Users(client).SaveAsync(lc, new User(null, "Lia", "Neri", "lia.neri@app.example", "pw1"));
            Assert.True(saved.ResponseData.ID > 2);
            // The same email without a token is refused with 409, so a second account cannot take
            // an email already in use.
            Assert.Equal(409, (await new Users(client).SaveAsync(lc, new User(null, "Eva", "Neri", "lia.neri@app.example", "pw3"))).ErrorCode);
            // With the token from the first save, the same email updates that user. The lookup
            // below finds the first ID with the new last name, and login then accepts pw2.
            await new Users(client).SaveAsync(lc, new User(null, "Lia", "Bianchi", "lia.neri@app.example", "pw2", saved.ResponseData.TokenString));
            var found = await UsersExtensions.GetAsync(new Users(client), lc, "lia.neri@app.example");
            Assert.Equal(saved.ResponseData.ID, found.ResponseData.ID);
            Assert.Equal("Bianchi", found.ResponseData.LastName);
            // Here success means a null ErrorMessage, which is stricter than the IsNullOrEmpty
            // checks used elsewhere.
            Assert.Null((await new Users(client).LoginAsync(lc, "lia.neri@app.example", "pw2", "d", "Android")).ErrorMessage);
            // An unknown email gives null data, not an exception.
            Assert.Null((await UsersExtensions.GetAsync(new Users(client), lc, "nobody@app.example")).ResponseData);
        }

        [Fact]
        public async Task PushSubscriptionAndAvatarAnswerForKnownDataOnly()
        {
            // Each assertion pairs a call with data the server knows and one with data it does
            // not, and expects true then false. Both calls run one after the other, left to right,
            // inside the array initializer.
            Assert.Equal(new bool?[] { true, false }, new[] { (await new Users(client).PushSubscribeAsync(lc, new PushSubscription("https://push.app.example/1", null, new Keys("p", "a")))).Result, (await new Users(client).PushSubscribeAsync(lc, new PushSubscription())).Result });
            Assert.Equal(new bool?[] { true, false }, new[] { (await new Users(client).PushSubscribeTokenAsync(lc, await Token(), 0)).Result, (await new Users(client).PushSubscribeTokenAsync(lc, "unknown", 1)).Result });
            Assert.Equal(new bool?[] { true, false }, new[] { (await new Users(client).UploadAvatarAsync(lc, 1)).Result, (await new Users(client).UploadAvatarAsync(lc, 999)).Result });
        }

        [Fact]
        public async Task SavedPositionListsTheUserOnTheRoute()
        {
            string token = await Token();
            // The two numbers after the route ID are longitude then latitude: 9.42, 46.11 comes
            // back as Latitude 46.11.
            await UsersExtensions.SavePositionAsync(new Users(client), lc, token, 1012, 9.42, 46.11);
            // GetTravelingByRoute is called without await and returns its response directly.
            var travelling = UsersExtensions.GetTravelingByRoute(new Users(client), lc, 1012).ResponseData;
            Assert.Equal(46.11, travelling.Single(u => u.Email == Email).Latitude);
            // Roadmap 101 holds route 1012, as RoutesOfARoadmapWithTheirTrack shows. A user on
            // that route is therefore also listed as travelling the roadmap.
            Assert.Contains(Email, (await new Users(client).GetTravelingByRoadmapAsync(lc, 101)).ResponseData.Select(u => u.Email));
            // Saving route 0 at 0, 0 takes the user off route 1012, as the last assertion checks.
            await UsersExtensions.SavePositionAsync(new Users(client), lc, token, 0, 0, 0);
            Assert.DoesNotContain(Email, UsersExtensions.GetTravelingByRoute(new Users(client), lc, 1012).ResponseData.Select(u => u.Email));
        }

        [Fact]
        public async Task MyBestIsKeptPerToken()
        {
            string token = await Token();
            // A token the server does not know gets an error back; it is not silently ignored.
            Assert.False(string.IsNullOrEmpty((await new MyBestOperations(client).AddAsync(101, "bad-token")).ErrorMessage));
            Assert.True(string.IsNullOrEmpty((await new MyBestOperations(client).AddAsync(104, token)).ErrorMessage));
            Assert.True(string.IsNullOrEmpty((await new MyBestOperations(client).AddAsync(206, token)).ErrorMessage));
            // Favourites come back grouped by kind: roadmap 104 lands in RoadmapByBike and POI 206
            // in POI.
            var best = (await new MyBestOperations(client).GetAsync(lc, token)).ResponseData;
            Assert.Equal(104, best.RoadmapByBike.Single().ID);
            Assert.Equal(206, best.POI.Single().ID);
            Assert.Empty(best.RoadmapByFoot);
            await new MyBestOperations(client).RemoveAsync(104, token);
            Assert.Empty((await new MyBestOperations(client).GetAsync(lc, token)).ResponseData.RoadmapByBike);
            // Removing an entry that is no longer there reports an error.
            Assert.False(string.IsNullOrEmpty((await new MyBestOperations(client).RemoveAsync(104, token)).ErrorMessage));
        }

        [Fact]
        public async Task RoadmapSearchFiltersByModeRegionDifficultyLengthAndDuration()
        {
            var ops = new RoadmapOperations(client);
            // Runs one search with the given filters and no token, and returns the roadmap IDs in
            // the server's order.
            Func<RoadmapSearch, Task<IEnumerable<int?>>> ids = async f => (await ops.SearchAsync(lc, Filters: f, apiToken: null)).ResponseData.Select(r => r.ID);
            // Mode 1 gives the foot roadmaps 101 and 102, and Mode 2 the bike ones. Each later
            // filter narrows one of these lists.
            Assert.Equal(new int?[] { 101, 102 }, await ids(new RoadmapSearch { Mode = 1 }));
            Assert.Equal(new int?[] { 103 }, await ids(new RoadmapSearch { Mode = 2, Region = 562 }));
            Assert.Equal(new int?[] { 101 }, await ids(new RoadmapSearch { Mode = 1, Difficulty = "T" }));
            // Roadmap 101 is 8.5 km long, per its description in RoadmapScreensTests. A 10 to 20
            // length range therefore leaves 102 alone.
            Assert.Equal(new int?[] { 102 }, await ids(new RoadmapSearch { Mode = 1, LengthFrom = 10, LengthTo = 20 }));
            Assert.Equal(new int?[] { 104 }, await ids(new RoadmapSearch { Mode = 2, DurationFrom = 240, DurationTo = 480 }));
            var roadmap = (await RoadmapOperationsExtensions.GetAsync(ops, lc, 101, null)).ResponseData;
            // A roadmap's features are picked by CTID. Feature 31 of roadmap 101 carries the text
            // Malga Alta.
            Assert.Equal("Malga Alta", roadmap.Features.Single(f => f.CTID == 31).ValueLoc);
            Assert.Equal(2, roadmap.Routes.Count);
        }

        [Fact]
        public async Task RoutesOfARoadmapWithTheirTrack()
        {
            var routes = (await RouteOperationsExtensions.GetByRoadMapAsync(new RouteOperations(client), lc, 101, null)).ResponseData;
            // Routes come in the order 1011, 1012. The route screens step through them in that
            // order with Next and Prev.
            Assert.Equal(new int?[] { 1011, 1012 }, routes.Select(r => r.ID));
            var route = (await RouteOperationsExtensions.GetAsync(new RouteOperations(client), lc, 1011, null)).ResponseData;
            Assert.Equal(new[] { "Chiesa di San Rocco", "Trattoria del Ponte" }, route.PointOfInterest.Select(p => p.Name));
            // MapGpx is an absolute URL that the client's own HttpClient can fetch. Track points
            // are written with four decimals.
            string gpx = await client.HttpClient.GetStringAsync(route.MapGpx);
            Assert.Contains("<trkpt lat=\"46.1000\" lon=\"9.4000\">", gpx);
        }

        [Fact]
        public async Task NewsOfARoadmapAreThoseOfItsRegion()
        {
            // Roadmap 103 lies in region 562, so its news is that region's single item.
            var news = (await NewsOperationsExtensions.GetByRoadMapAsync(new NewsOperations(client), lc, 103)).ResponseData;
            Assert.Equal("Vendemmia in bici", news.Single().Title);
            Assert.Equal(new DateTime(2025, 9, 20, 9, 0, 0, DateTimeKind.Utc), news.Single().Date);
        }

        [Fact]
        public async Task PoisByRoadmapTypeRegionAndName()
        {
            var poi = new Poi(client);
            // A roadmap's POIs come in the server's order, not sorted by ID: 201, 203, 202.
            Assert.Equal(new int?[] { 201, 203, 202 }, (await PoiExtensions.GetByRoadmapAsync(poi, lc, 101, null)).ResponseData.Select(p => p.ID));
            Assert.Equal(4, (await poi.GetTypesAsync(lc)).ResponseData.Count);
            Assert.Equal(new int?[] { 202, 206 }, (await poi.SearchAsync(lc, new PoiSearch { Type = 2 })).ResponseData.Select(p => p.ID));
            // Adding Region 563 to Type 2 drops 202 and keeps only 206.
            Assert.Equal(new int?[] { 206 }, (await poi.SearchAsync(lc, new PoiSearch { Type = 2, Region = 563 })).ResponseData.Select(p => p.ID));
            // A lower-case part of a name is enough to find POI 204.
            Assert.Equal(new int?[] { 204 }, (await poi.SearchAsync(lc, new PoiSearch { Name = "castello" })).ResponseData.Select(p => p.ID));
            Assert.Equal("Natura", (await poi.GetAsync(lc, 206, null)).ResponseData.Type.Name);
            // POI 205 is related to roadmaps 102 and 103, one on foot and one by bike according to
            // the Mode searches above.
            Assert.Equal(new int?[] { 102, 103 }, (await poi.RelatedRoadmapsAsync(lc, 205)).ResponseData.Select(r => r.ID));
        }
    }
}
