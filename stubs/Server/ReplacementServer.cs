// Replacement server (a stand-in for the servers the app talks to, which cannot be had here): the app's REST API, the
// store-locator log endpoint, reverse geocoding in the Google geocode XML shape and static files (HEAD, Content-Length,
// Last-Modified), on 127.0.0.1, over the made-up data in data/ (api.json, files/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
    public static class ReplacementServer
    {
        /// <summary>
        /// Runs the server on the port given as first argument or in SERVER_PORT (0 or none: a free port) and prints its address.
        /// </summary>
        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SERVER_PORT");
            WebApplication app = Start(string.IsNullOrEmpty(port) ? 0 : int.Parse(port));
            Console.WriteLine(app.Urls.First());
            app.WaitForShutdown();
        }

        /// <summary>
        /// Starts the server on 127.0.0.1 (port 0: a free port); its address is app.Urls.First().
        /// </summary>
        public static WebApplication Start(int port = 0)
        {
            string dataDir = Path.Combine(AppContext.BaseDirectory, "ServerData");
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            WebApplication app = builder.Build();
            var api = new Api(Path.Combine(dataDir, "api.json"));
            app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(dataDir, "files")), RequestPath = "/files", ServeUnknownFileTypes = true });
            api.Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            api.BaseUrl = app.Urls.First();
            return app;
        }
    }

    /// <summary>
    /// The endpoints and their state: the data of api.json, changed by the requests (users, positions, bookmarks, push subscriptions),
    /// and the store-locator logs received.
    /// </summary>
    class Api
    {
        public string BaseUrl;
        readonly JsonObject db;
        readonly Dictionary<string, List<int>> myBest = new Dictionary<string, List<int>>();
        readonly JsonArray logs = new JsonArray();
        readonly JsonArray pushSubscriptions = new JsonArray();

        public Api(string path)
        {
            db = JsonNode.Parse(File.ReadAllText(path), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
        }

        JsonArray A(string name) { return db[name].AsArray(); }
        static double? D(JsonNode n) { return n == null ? null : double.Parse(n.ToJsonString(), CultureInfo.InvariantCulture); }
        static int? I(JsonNode n) { return (int?)D(n); }
        static string S(JsonNode n) { return n == null ? null : (string)n; }
        static bool Has(string s) { return !string.IsNullOrEmpty(s); }
        JsonNode ById(string list, int? id) { return A(list).FirstOrDefault(n => I(n["ID"]) == id); }
        static JsonNode Feature(JsonNode item, string list, int ctId) { return item[list]?.AsArray().FirstOrDefault(f => I(f["CT_ID"]) == ctId); }
        JsonObject User(string key, string value) { return (JsonObject)A("users").FirstOrDefault(u => Has(value) && string.Equals(S(u[key]), value, StringComparison.OrdinalIgnoreCase)); }
        IEnumerable<JsonNode> RoutesOf(int roadmapId) { return A("routes").Where(r => I(r["RoadmapID"]) == roadmapId); }

        static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lng2 - lng1) * r / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }

        // The entities as sent: a POI with its type, a route with its POIs, a roadmap with its routes.
        JsonNode Poi(JsonNode p)
        {
            JsonNode c = p.DeepClone();
            c["Type"] = ById("poiTypes", I(p["Type"]))?.DeepClone();
            return c;
        }
        JsonNode Route(JsonNode r)
        {
            JsonNode c = r.DeepClone();
            c["PointOfInterest"] = new JsonArray(r["PoiIds"].AsArray().Select(id => Poi(ById("pois", I(id)))).ToArray());
            return c;
        }
        JsonNode Roadmap(JsonNode r)
        {
            JsonNode c = r.DeepClone();
            c["Routes"] = new JsonArray(RoutesOf(I(r["ID"]).Value).Select(Route).ToArray());
            return c;
        }
        JsonArray List(IEnumerable<JsonNode> items, Func<JsonNode, JsonNode> map) { return new JsonArray(items.Select(map).ToArray()); }

        JsonArray Travelling(Func<int, bool> onRoute)
        {
            return List(A("users").Where(u => onRoute(I(u["RouteID"]) ?? 0)), u =>
            {
                JsonObject c = u.DeepClone().AsObject();
                c.Remove("Password");
                c.Remove("TokenString");
                return c;
            });
        }

        IResult Reply(JsonNode data, string error = null, int code = 1)
        {
            var envelope = new JsonObject { ["Result"] = error == null, ["ErrorCode"] = error == null ? 0 : code, ["ErrorMessage"] = error, ["ResponseData"] = data?.DeepClone() };
            return Results.Content(envelope.ToJsonString().Replace("{base}", BaseUrl), "application/json");
        }
        IResult Found(JsonNode data) { return data != null ? Reply(data) : Reply(null, "Elemento non trovato", 404); }
        IResult Locked(Func<IResult> handler) { lock (db) { return handler(); } }

        public void Map(WebApplication app)
        {
            // Categorie e documenti
            app.MapGet("/api/{lc}/category", () => Locked(() => Reply(A("categories"))));
            app.MapGet("/api/{lc}/category/{id:int}", (int id) => Locked(() =>
            {
                var all = new List<JsonNode>(A("categories"));
                for (int i = 0; i < all.Count; i++) all.AddRange(all[i]["Categories"]?.AsArray() ?? new JsonArray());
                return Found(all.FirstOrDefault(c => I(c["ID"]) == id));
            }));
            app.MapGet("/api/{lc}/doc/{id:int}", (int id) => Locked(() => Found(A("documents").FirstOrDefault(d => I(d["CO_ID"]) == id))));

            // Utenti
            app.MapGet("/api/{lc}/users", (string email) => Locked(() => Found(User("Email", email))));
            app.MapPost("/api/{lc}/users", (JsonObject usr) => Locked(() =>
            {
                string email = S(usr["Email"]);
                if (!Has(email)) return Reply(null, "Email obbligatoria", 400);
                JsonObject u = User("Email", email);
                if (u != null && !(Has(S(u["TokenString"])) && S(usr["TokenString"]) == S(u["TokenString"])))
                    return Reply(null, "Email già registrata", 409);
                if (u == null)
                {
                    u = new JsonObject { ["ID"] = A("users").Max(x => I(x["ID"]) ?? 0) + 1, ["TokenString"] = Guid.NewGuid().ToString("N") };
                    A("users").Add(u);
                }
                foreach (var kv in usr.ToList())
                {
                    if (kv.Key != "ID" && kv.Key != "TokenString" && kv.Value != null) u[kv.Key] = kv.Value.DeepClone();
                }
                return Reply(u);
            }));
            app.MapPost("/api/{lc}/users/login", (string email, string password, string deviceId, string deviceOs) => Locked(() =>
            {
                JsonObject u = User("Email", email);
                if (u == null || !Has(password) || !(password == S(u["Password"]) || password == S(u["GoogleToken"]) || password == S(u["FbToken"])))
                    return Reply(null, "Email o password non validi", 401);
                if (!Has(S(u["TokenString"]))) u["TokenString"] = Guid.NewGuid().ToString("N");
                return Reply(u);
            }));
            app.MapPost("/api/{lc}/users/position", (string userToken, int routeId, double longitude, double latitude) => Locked(() =>
            {
                JsonObject u = User("TokenString", userToken);
                if (u == null) return Reply(null, "Token non valido", 401);
                u["RouteID"] = routeId;
                u["Longitude"] = longitude;
                u["Latitude"] = latitude;
                return Reply(Travelling(r => r == routeId && routeId > 0));
            }));
            app.MapPost("/api/{lc}/users/push", (JsonObject data) => Locked(() =>
            {
                if (!Has(S(data?["endpoint"]))) return Reply(null, "Endpoint obbligatorio", 400);
                pushSubscriptions.Add(data.DeepClone());
                return Reply(data);
            }));
            app.MapPost("/api/{lc}/users/push/{token}", (string token, int active) => Locked(() =>
            {
                JsonObject u = User("TokenString", token);
                if (u == null) return Reply(null, "Token non valido", 401);
                u["PushActive"] = active != 0;
                return Reply(null);
            }));
            app.MapPost("/api/{lc}/users/{id:int}/avatar", (int id) => Locked(() => ById("users", id) is JsonNode u ? Reply(u["UrlAvatar"]) : Found(null)));
            app.MapGet("/api/{lc}/users/route/{id:int}", (int id) => Locked(() => Reply(Travelling(r => r == id))));
            app.MapGet("/api/{lc}/users/roadmap/{id:int}", (int id) => Locked(() => Reply(Travelling(r => RoutesOf(id).Any(x => I(x["ID"]) == r)))));

            // Preferiti, per utente (dato il token)
            app.MapPost("/api/mybest/{id:int}", (int id, string token) => Locked(() => ChangeMyBest(id, token, true)));
            app.MapDelete("/api/mybest/{id:int}", (int id, string token) => Locked(() => ChangeMyBest(id, token, false)));
            app.MapGet("/api/{lc}/mybest", (string token) => Locked(() =>
            {
                JsonObject u = User("TokenString", token);
                if (u == null) return Reply(null, "Token non valido", 401);
                List<int> ids = myBest.GetValueOrDefault(S(u["Email"])) ?? new List<int>();
                Func<string, IEnumerable<JsonNode>> marked = list => A(list).Where(n => ids.Contains(I(n["ID"]).Value));
                return Reply(new JsonObject
                {
                    ["RoadmapByFoot"] = List(marked("roadmaps").Where(r => I(r["Mode"]) == 1), Roadmap),
                    ["RoadmapByBike"] = List(marked("roadmaps").Where(r => I(r["Mode"]) == 2), Roadmap),
                    ["POI"] = List(marked("pois"), Poi),
                    ["News"] = List(marked("news"), n => n.DeepClone())
                });
            }));

            // Roadmap, tappe, news
            app.MapPost("/api/{lc}/roadmap/search", (JsonObject f) => Locked(() =>
            {
                int? mode = I(f["Mode"]), region = I(f["Region"]), durFrom = I(f["DurationFrom"]), durTo = I(f["DurationTo"]);
                double? lenFrom = D(f["LengthFrom"]), lenTo = D(f["LengthTo"]);
                string name = S(f["Name"]), difficulty = S(f["Difficulty"]);
                return Reply(List(A("roadmaps").Where(r =>
                {
                    double length = D(r["TotalLength"]) ?? 0;
                    int duration = I(Feature(r, "Features", 10)?["Value"]) ?? 0;
                    return (mode == null || I(r["Mode"]) == mode) && (region == null || I(Feature(r, "Features", 32)?["Value"]) == region)
                        && (!Has(difficulty) || S(Feature(r, "Features", 9)?["ValueLoc"]) == difficulty)
                        && (!Has(name) || S(r["Name"]).Contains(name, StringComparison.OrdinalIgnoreCase))
                        && (lenFrom == null || length >= lenFrom) && (lenTo == null || length <= lenTo)
                        && (durFrom == null || duration >= durFrom) && (durTo == null || duration <= durTo);
                }), Roadmap));
            }));
            app.MapGet("/api/{lc}/roadmap/{id:int}", (int id) => Locked(() => Found(ById("roadmaps", id) is JsonNode r ? Roadmap(r) : null)));
            app.MapGet("/api/{lc}/route/roadmap/{id:int}", (int id) => Locked(() => Reply(List(RoutesOf(id), Route))));
            app.MapGet("/api/{lc}/route/{id:int}", (int id) => Locked(() => Found(ById("routes", id) is JsonNode r ? Route(r) : null)));
            app.MapGet("/api/{lc}/news/roadmap/{id:int}", (int id) => Locked(() =>
            {
                JsonNode roadmap = ById("roadmaps", id);
                if (roadmap == null) return Found(null);
                int? region = I(Feature(roadmap, "Features", 32)?["Value"]);
                return Reply(List(A("news").Where(n => I(Feature(n, "Region", 32)?["Value"]) == region), n => n.DeepClone()));
            }));

            // POI
            app.MapGet("/api/{lc}/poi/types", () => Locked(() => Reply(A("poiTypes"))));
            app.MapGet("/api/{lc}/poi/{id:int}", (int id) => Locked(() => Found(ById("pois", id) is JsonNode p ? Poi(p) : null)));
            app.MapGet("/api/{lc}/poi/roadmap/{id:int}", (int id) => Locked(() =>
                Reply(List(RoutesOf(id).SelectMany(r => r["PoiIds"].AsArray()).Select(I).Distinct().Select(p => ById("pois", p)), Poi))));
            app.MapGet("/api/{lc}/poi/{id:int}/roadmaps", (int id) => Locked(() =>
                Reply(List(A("roadmaps").Where(r => RoutesOf(I(r["ID"]).Value).Any(x => x["PoiIds"].AsArray().Any(p => I(p) == id))), Roadmap))));
            app.MapPost("/api/{lc}/poi/search", (JsonObject f) => Locked(() =>
            {
                int? type = I(f["Type"]), region = I(f["Region"]), radius = I(f["Radius"]);
                double? lat = D(f["Coords"]?["Lat"]), lng = D(f["Coords"]?["Lng"]);
                string name = S(f["Name"]);
                var found = new JsonArray();
                foreach (JsonNode p in A("pois"))
                {
                    double? distance = lat == null || lng == null ? null : Distance(lat.Value, lng.Value, D(p["Coordinates"]["Lat"]).Value, D(p["Coordinates"]["Lng"]).Value);
                    if ((type == null || I(p["Type"]) == type) && (region == null || I(Feature(p, "Info", 32)?["Value"]) == region)
                        && (!Has(name) || S(p["Name"]).Contains(name, StringComparison.OrdinalIgnoreCase))
                        && (radius == null || distance == null || distance <= radius))
                    {
                        JsonNode c = Poi(p);
                        if (distance != null) c["Distance"] = Math.Round(distance.Value);
                        found.Add(c);
                    }
                }
                return Reply(found);
            }));

            // Log dello store locator: registra i log SOAP ricevuti; GET li restituisce
            app.MapPost("/Almemex_service_storelocator", async (HttpRequest req) =>
            {
                XElement service;
                try
                {
                    service = XDocument.Parse(await new StreamReader(req.Body).ReadToEndAsync()).Descendants().First(e => e.Name.LocalName == "InsertMobile_log_Service");
                }
                catch (Exception)
                {
                    return Results.BadRequest();
                }
                var log = new JsonObject();
                foreach (XElement e in service.Descendants().Where(e => !e.HasElements))
                {
                    log[string.Join("/", e.AncestorsAndSelf().TakeWhile(a => a != service).Reverse().Select(a => a.Name.LocalName))] = e.Value;
                }
                lock (logs) logs.Add(log);
                return Results.Content("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><InsertMobile_log_ServiceResponse><return>OK</return></InsertMobile_log_ServiceResponse></soapenv:Body></soapenv:Envelope>", "text/xml");
            });
            app.MapGet("/Almemex_service_storelocator", () => { lock (logs) return Results.Content(logs.ToJsonString(), "application/json"); });

            // Geocodifica inversa: il luogo più vicino della tabella places, nella forma XML di Google
            app.MapGet("/maps/api/geocode/xml", (string latlng) => Locked(() =>
            {
                string[] ll = (latlng ?? "").Split(',');
                double lat = 0, lng = 0;
                string status = ll.Length == 2 && double.TryParse(ll[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                    && double.TryParse(ll[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng) ? "OK" : "INVALID_REQUEST";
                // The nearest entry of places is the only result, however far away it is, and no
                // API key or language is read; Google's geocoding service requires a key and can
                // return several results, while here ZERO_RESULTS comes only when places is empty.
                JsonNode place = status == "OK" ? A("places").OrderBy(p => Distance(lat, lng, D(p["Lat"]).Value, D(p["Lng"]).Value)).FirstOrDefault() : null;
                var response = new XElement("GeocodeResponse", new XElement("status", status == "OK" && place == null ? "ZERO_RESULTS" : status));
                if (place != null)
                {
                    Func<string, string, string, XElement> component = (longName, shortName, type) =>
                        new XElement("address_component", new XElement("long_name", longName), new XElement("short_name", shortName), new XElement("type", type));
                    // Each address component carries a single type and location_type is always
                    // ROOFTOP here; Google's responses can list several types per component and
                    // per result, and other location types.
                    response.Add(new XElement("result", new XElement("type", "street_address"),
                        new XElement("formatted_address", string.Format("{0} {1}, {2} {3}, {4}", S(place["Route"]), S(place["StreetNumber"]), S(place["City"]), S(place["DistrictCode"]), S(place["Country"]))),
                        component(S(place["StreetNumber"]), S(place["StreetNumber"]), "street_number"),
                        component(S(place["Route"]), S(place["Route"]), "route"),
                        component(S(place["City"]), S(place["City"]), "locality"),
                        component(S(place["District"]), S(place["DistrictCode"]), "administrative_area_level_2"),
                        component(S(place["Country"]), S(place["CountryCode"]), "country"),
                        new XElement("geometry", new XElement("location", new XElement("lat", place["Lat"].ToJsonString()), new XElement("lng", place["Lng"].ToJsonString())),
                            new XElement("location_type", "ROOFTOP"))));
                }
                return Results.Content(response.ToString(), "application/xml");
            }));
        }

        IResult ChangeMyBest(int id, string token, bool add)
        {
            JsonObject u = User("TokenString", token);
            if (u == null) return Reply(null, "Token non valido", 401);
            if (ById("roadmaps", id) == null && ById("pois", id) == null && ById("news", id) == null) return Found(null);
            string email = S(u["Email"]);
            if (!myBest.ContainsKey(email)) myBest[email] = new List<int>();
            if (add && !myBest[email].Contains(id)) myBest[email].Add(id);
            else if (!add && !myBest[email].Remove(id)) return Reply(null, "Non presente tra i preferiti", 404);
            return Reply(null);
        }
    }
}
