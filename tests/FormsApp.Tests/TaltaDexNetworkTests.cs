/*
 * Runs TaltaDex's HTTP downloads, its store-locator logger and its location manager against the
 * replacement web server held by ServerFixture for the whole class. Small raw TcpListener servers
 * stand in where an answer must stall or be written by hand. Downloads is both the scheduler's
 * listener and every task's handler, and records each callback in concurrent queues. Tests wait on
 * its AllDone event or spin until an expected event appears. Each test instance downloads into its
 * own cache subfolder, which Dispose deletes after stopping the raw listeners.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using TaltaDex;
using TaltaDex.Helpers;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// TaltaDex's downloads, store-locator log and location manager, against the replacement server started in-process.
    /// </summary>
    public class TaltaDexNetworkTests : IClassFixture<TaltaDexNetworkTests.ServerFixture>, IDisposable
    {
        public class ServerFixture : IDisposable
        {
            /// <summary>
            /// The server starts as the fixture is built, and the first of its Urls serves as the
            /// base address for every request in the class.
            /// </summary>
            public readonly WebApplication App = Server.ReplacementServer.Start();
            public ServerFixture()
            {
                // Reverse geocoding in these tests is answered by this server, and the address
                // checked in the location test comes from it.
                Environment.SetEnvironmentVariable("SK_GEOCODING_BASE_URL", App.Urls.First());
                // The first geocoding builds its XML serializer, which takes seconds: done here, so that it does not outrun the logger's timer.
                SKLocationManager.reverseGeocode(new SKLocation(0, 0, 0));
            }
            /// <summary>
            /// Waits for the server to stop once every test of the class has run.
            /// </summary>
            public void Dispose() { App.StopAsync().Wait(); }
        }

        // A caller of the scheduler: its listener and the handler of its tasks.
        class Downloads : SKDownloadSchedulerListener, SKDownloadTaskDelegate
        {
            /// <summary>
            /// Set by the scheduler's all-tasks-finished callback, which Run and the tests wait on.
            /// </summary>
            public readonly ManualResetEventSlim AllDone = new ManualResetEventSlim();
            /// <summary>
            /// Callbacks arrive on other threads, so events and overall percentages go into
            /// concurrent queues.
            /// </summary>
            public readonly ConcurrentQueue<string> Events = new ConcurrentQueue<string>();
            public readonly ConcurrentQueue<double> Overall = new ConcurrentQueue<double>();
            public List<SKDownloadTask> Tasks;
            /// <summary>
            /// A task to abort when the first task starts, then cleared, so the abort happens only
            /// once.
            /// </summary>
            public SKDownloadTask AbortOnStart;
            public Downloads UnregisterOnAnalyze;
            public int MostActive;

            int active;

            // A task counts from its start until it reports its end to its handler, which comes before the scheduler frees its place.
            public void SKDownloadSchedulerStartedTask(SKDownloadScheduler scheduler, SKDownloadTask task)
            {
                // Interlocked.Increment returns the new count, and Math.Max keeps the peak that
                // the tests compare with maxDownloads.
                MostActive = Math.Max(MostActive, Interlocked.Increment(ref active));
                if (AbortOnStart != null) scheduler.abortTask(AbortOnStart);
                AbortOnStart = null;
            }
            public void SKDownloadSchedulerFinishedTask(SKDownloadScheduler scheduler, SKDownloadTask task) { Events.Enqueue("finished " + task.fileName); }
            public void SKDownloadSchedulerFinishedAllTasks(SKDownloadScheduler scheduler) { AllDone.Set(); }
            public void SKDownloadSchedulerOverallProgress(SKDownloadScheduler scheduler, double pct, double rate) { Overall.Enqueue(pct); }
            public void SKDownloadTaskProgress(SKDownloadTask task, long total, long done, double pct, double rate) { Events.Enqueue("progress " + task.fileName + " " + done + "/" + total); }
            /// <summary>
            /// The flag records whether the path handed over is the task's own file path. Tests
            /// look for "True".
            /// </summary>
            public void SKDownloadTaskCompleted(SKDownloadTask task, string path, Stream data) { Interlocked.Decrement(ref active); Events.Enqueue("completed " + task.fileName + " " + (path == task.getFilePath())); }
            public void SKDownloadTaskFailed(SKDownloadTask task, string error) { Interlocked.Decrement(ref active); Events.Enqueue("failed " + task.fileName); }
            public void SKDownloadTaskFinishedAnalyze(SKDownloadTask task, DateTime at, string error)
            {
                Events.Enqueue("analyzed " + task.fileName);
                // The cast relies on the scheduler being the task's delegate for tasks made by
                // createUrlTask, so this removes a handler in the middle of the analysis.
                if (UnregisterOnAnalyze != null) ((SKDownloadScheduler)task.taskDelegate).unregisterDelegate(UnregisterOnAnalyze);
            }
            public void SKDownloadTaskStartedDownload(SKDownloadTask task, DateTime at) { Events.Enqueue("started " + task.fileName); }

            public void Run(SKDownloadScheduler scheduler, bool analyzeAllFirst)
            {
                // The listener is set before downloadAll, so no callback from the first tasks is
                // missed.
                scheduler.listener = this;
                Assert.True(scheduler.downloadAll(Tasks, analyzeAllFirst));
                // After 10 s the wait fails, and the message lists every event recorded so far.
                Assert.True(AllDone.Wait(10000), string.Join(";", Events));
            }
        }

        // The platform's location manager as a caller subclasses it: positions come from the caller.
        class Gps : SKLocationManager
        {
            /// <summary>
            /// There is no device, so start reports ready at once, and positions arrive only
            /// through moveTo.
            /// </summary>
            public override void start() { notifyLocationManagerReady(); }
            public override void stop() { }
            public override bool serviceIsAvailable { get { return true; } }
            /// <summary>
            /// Setting lastLocation is what notifies the listeners, as the location test shows.
            /// </summary>
            public void moveTo(double latitude, double longitude) { lastLocation = new SKLocation(latitude, longitude, 5); }
        }

        class Listener : SKLocationManagerListener
        {
            public readonly List<string> Events = new List<string>();
            public bool LeavesOnUpdate;
            public void SKLocationManagerReady(SKLocationManager manager) { Events.Add("ready"); }
            public void SKLocationManagerAuthDenied(SKLocationManager manager) { Events.Add("denied"); }
            public void SKLocationManagerUpdate(SKLocationManager manager, SKLocation location)
            {
                // The invariant culture prints decimals with a dot on any machine, and 46.0 prints
                // as "46".
                Events.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1}", location.latitude, location.longitude));
                // Removes itself while being notified, which the location test uses to check that
                // the rest of the listeners still hear the update.
                if (LeavesOnUpdate) manager.removeListener(this);
            }
            public void SKLocationManagerError(SKLocationManager manager, int code, string description) { Events.Add("error"); }
        }

        // The scheduler with its count of running downloads in view.
        class CountingScheduler : SKDownloadScheduler
        {
            /// <summary>
            /// Exposes the protected count of running downloads so tests can check it returns to 0.
            /// </summary>
            public int Active { get { return activeDownloads; } }
        }

        readonly string server;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test downloads into a cache folder of
        /// its own.
        /// </summary>
        readonly string folder = "net-tests-" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Holds the raw listeners and accepted clients, so that Dispose can stop the listeners.
        /// </summary>
        readonly List<object> stalled = new List<object>();

        public TaltaDexNetworkTests(ServerFixture fixture)
        {
            server = fixture.App.Urls.First();
        }

        public void Dispose()
        {
            foreach (var listener in stalled.OfType<TcpListener>()) listener.Stop();
            if (Directory.Exists(Path.Combine(SKCostants.CachePath, folder))) Directory.Delete(Path.Combine(SKCostants.CachePath, folder), true);
        }

        /// <summary>
        /// The reference copy of each served file that the downloaded bytes are compared with.
        /// </summary>
        static byte[] ServerFile(string name) { return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "ServerData", "files", "gpx", name)); }

        [Fact]
        public void Scheduler_DownloadsThreeAtOnce_ReportsToItsListener_AndAbortsAQueuedTask()
        {
            var scheduler = new SKDownloadScheduler();
            var names = new[] { "1011.gpx", "1012.gpx", "1021.gpx", "1022.gpx", "1031.gpx", "1041.gpx" };
            var caller = new Downloads();
            // Six tasks against the default limit. The sixth is aborted by the first start, while
            // it is still queued.
            caller.Tasks = names.Select(n => scheduler.createUrlTask(server + "/files/gpx/" + n, n, folder, caller)).ToList();
            caller.AbortOnStart = caller.Tasks[5];
            caller.Run(scheduler, false);

            // No more than three ran at once.
            Assert.Equal(3, caller.MostActive);
            foreach (string name in names.Take(5))
            {
                Assert.Equal(ServerFile(name), File.ReadAllBytes(Path.Combine(SKCostants.CachePath, folder, name)));
                // Each file's last progress report has done equal to total.
                Assert.Contains("progress " + name + " " + ServerFile(name).Length + "/" + ServerFile(name).Length, caller.Events);
                Assert.Contains("completed " + name + " True", caller.Events);
            }
            // The aborted queued task left no file and raised no event of any kind.
            Assert.Null(scheduler.getFullCachePathForFile("1041.gpx", folder));
            Assert.DoesNotContain(caller.Events, e => e.Contains("1041"));
            Assert.All(caller.Tasks.Take(5), t => Assert.Equal(SKDownloadTaskStatus.DownloadStatusCompleted, t.status));
            Assert.Equal(0UL, scheduler.errors);
            // The overall percentage reached 100 within rounding.
            Assert.InRange(caller.Overall.Max(), 99.9, 100.1);
        }

        // A server that sends the first bytes of a 20000-byte body and then nothing more; with no bytes, one that never answers.
        string Stalling(int bytes)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            stalled.Add(listener);
            // With no bytes to send nothing accepts, so the connection waits in the backlog and
            // the request never gets an answer.
            if (bytes > 0)
                Task.Run(() =>
                {
                    TcpClient client = listener.AcceptTcpClient();
                    stalled.Add(client);
                    // One read takes the request before answering, so the client has sent it in
                    // full before the head arrives.
                    client.GetStream().Read(new byte[4096]);
                    // The head promises 20000 bytes, only the given count follows, and the
                    // connection stays open, so the body never ends.
                    client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 20000\r\n\r\n"));
                    client.GetStream().Write(new byte[bytes]);
                });
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/file";
        }

        [Fact]
        public void Scheduler_AbortingARunningTask_GivesItsPlaceToTheNextOne_AndCountsItOnce()
        {
            // With a limit of 2, the two stalling tasks run and the 1011 task waits in the queue.
            var scheduler = new CountingScheduler { maxDownloads = 2 };
            var caller = new Downloads();
            caller.Tasks = new List<SKDownloadTask>
            {
                scheduler.createUrlTask(Stalling(0), "silent.bin", folder, caller, false),
                scheduler.createUrlTask(Stalling(8000), "half.bin", folder, caller, false),
                scheduler.createUrlTask(server + "/files/gpx/1011.gpx", "1011.gpx", folder, caller)
            };
            // Lowered to 1 so that the 8000 bytes already received produce the progress event the
            // test waits for.
            caller.Tasks[1].progressMinSize = 1;
            scheduler.listener = caller;
            scheduler.downloadAll(caller.Tasks, false);

            // One running task still without an answer leaves the overall progress a number.
            Assert.True(SpinWait.SpinUntil(() => caller.Events.Contains("progress half.bin 8000/20000"), 10000), string.Join(";", caller.Events));
            Assert.DoesNotContain(caller.Overall, double.IsNaN);
            // Half-way through its body: the queued task takes its place.
            scheduler.abortTask(caller.Tasks[1]);
            // Aborting removes the partial ".TMP" file, and a file that is not there gives a null
            // path.
            Assert.Null(scheduler.getFullCachePathForFile(".TMPhalf.bin", folder));
            Assert.True(SpinWait.SpinUntil(() => caller.Events.Contains("completed 1011.gpx True"), 10000), string.Join(";", caller.Events));
            // Before its server answers: its cancelled request ends it once.
            scheduler.abortTask(caller.Tasks[0]);
            Assert.True(SpinWait.SpinUntil(() => caller.Events.Contains("finished silent.bin"), 10000), string.Join(";", caller.Events));
            // Each abort freed its place once, so the count of running downloads ends at 0.
            Assert.Equal(0, scheduler.Active);
        }

        // A server that answers one request with the given head and body and then waits; hungUp is set when the client closes the connection.
        string Answering(string head, byte[] body, ManualResetEventSlim hungUp = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            stalled.Add(listener);
            Task.Run(() =>
            {
                TcpClient client = listener.AcceptTcpClient();
                stalled.Add(client);
                client.GetStream().Read(new byte[4096]);
                client.GetStream().Write(Encoding.ASCII.GetBytes(head + "\r\n\r\n"));
                client.GetStream().Write(body);
                // A read that returns 0 bytes means the client closed the connection. Only then is
                // hungUp set.
                if (client.GetStream().Read(new byte[1]) == 0) hungUp?.Set();
            });
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/file";
        }

        [Fact]
        public void Download_Blocking_ReturnsTheWholeBodyFromItsStart_WithOrWithoutALength_AndHangsUpWhenItFails()
        {
            // The blocking download returns a stream of the whole body, readable from its start.
            Assert.Equal(ServerFile("1011.gpx"), ReadAll(new SKDownload(server + "/files/gpx/1011.gpx").startSyncDownload()));
            // No length given: the body comes in chunks.
            byte[] chunks = Encoding.ASCII.GetBytes(ServerFile("1011.gpx").Length.ToString("X") + "\r\n").Concat(ServerFile("1011.gpx")).Concat(Encoding.ASCII.GetBytes("\r\n0\r\n\r\n")).ToArray();
            Assert.Equal(ServerFile("1011.gpx"), ReadAll(new SKDownload(Answering("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked", chunks)).startSyncDownload()));

            // The body stops half-way: the download gives up and lets the connection go.
            var hungUp = new ManualResetEventSlim();
            // A short timeout ends the wait for the 12000 missing bytes. The download returns null
            // and closes the connection, which the server sees.
            var download = new SKDownload(Answering("HTTP/1.1 200 OK\r\nContent-Length: 20000", new byte[8000], hungUp)) { timeout = 500 };
            Assert.Null(download.startSyncDownload());
            Assert.True(hungUp.Wait(5000));
            // So does an error answer with a body.
            var refused = new ManualResetEventSlim();
            // A 404 answer also gives null, even with a body to read, and the connection is closed
            // as well.
            Assert.Null(new SKDownload(Answering("HTTP/1.1 404 Not Found\r\nContent-Length: 20000", new byte[8000], refused)).startSyncDownload());
            Assert.True(refused.Wait(5000));
        }

        static byte[] ReadAll(Stream stream)
        {
            // Copies the whole stream into memory so its bytes can be compared with the reference
            // file.
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public void Scheduler_UnregisteringAHandlerDuringTheAnalysis_KeepsTheDownloadsFromIt()
        {
            // With one download at a time, the handler of the second task removes the first task's
            // handler while the tasks are being analysed.
            var scheduler = new SKDownloadScheduler { maxDownloads = 1 };
            var first = new Downloads();
            var second = new Downloads { UnregisterOnAnalyze = first };
            second.Tasks = new List<SKDownloadTask>
            {
                scheduler.createUrlTask(server + "/files/gpx/1011.gpx", "1011.gpx", folder, first),
                scheduler.createUrlTask(server + "/files/gpx/1012.gpx", "1012.gpx", folder, second)
            };
            second.Run(scheduler, true);

            // After being unregistered, the first handler gets nothing beyond its analysis.
            Assert.Equal(new[] { "analyzed 1011.gpx" }, first.Events);
            Assert.Contains("completed 1012.gpx True", second.Events);
            // The 1011 download still runs, and its finish reaches the listener.
            Assert.Contains("finished 1011.gpx", second.Events);
        }

        [Fact]
        public void Scheduler_AbortingTasksWhileTheyAreSized_EndsThePassWithoutDownloadingThem()
        {
            var scheduler = new CountingScheduler { maxDownloads = 1 };
            var caller = new Downloads();
            caller.Tasks = new List<SKDownloadTask>
            {
                scheduler.createUrlTask(server + "/files/gpx/1011.gpx", "1011.gpx", folder, caller),
                scheduler.createUrlTask(Stalling(0), "silent.bin", folder, caller)
            };
            scheduler.listener = caller;
            // The second task's HEAD goes to a server that never answers, so the sizing pass
            // cannot end on its own.
            scheduler.downloadAll(caller.Tasks, true);
            // The first one sized and waiting, the second one's HEAD still unanswered.
            Assert.True(SpinWait.SpinUntil(() => !scheduler.isDownloading(), 10000), string.Join(";", caller.Events));
            // Aborting both tasks ends the pass. The all-finished callback still fires, no
            // download starts, and the only event is the first task's analysis.
            scheduler.abortTask(caller.Tasks[0]);
            scheduler.abortTask(caller.Tasks[1]);
            Assert.True(caller.AllDone.Wait(10000), string.Join(";", caller.Events));
            Assert.Equal(new[] { "analyzed 1011.gpx" }, caller.Events);
            Assert.Equal(0, scheduler.Active);
        }

        [Fact]
        public void Scheduler_AnalysesSizesFirst_SkipsFreshFiles_AndReportsMissingOnesAsFailed()
        {
            // Analysing first sizes every task before any download. The missing file adds nothing
            // to the total and is reported as failed, leaving neither a file nor a ".TMP" file.
            var scheduler = new SKDownloadScheduler();
            var caller = new Downloads();
            caller.Tasks = new[] { "1011.gpx", "1012.gpx", "none.gpx" }.Select(n => scheduler.createUrlTask(server + "/files/gpx/" + n, n, folder, caller)).ToList();
            caller.Run(scheduler, true);

            Assert.Equal((ulong)(ServerFile("1011.gpx").Length + ServerFile("1012.gpx").Length), scheduler.totalDownloadSize);
            var events = caller.Events.ToList();
            // The first three events are all analyses, so every size is known before any download
            // begins.
            Assert.Equal(3, events.Take(3).Count(e => e.StartsWith("analyzed ")));
            Assert.Contains("failed none.gpx", events);
            Assert.Equal(SKDownloadTaskStatus.DownloadStatusError, caller.Tasks[2].status);
            Assert.Equal(1UL, scheduler.errors);
            Assert.Null(scheduler.getFullCachePathForFile("none.gpx", folder));
            Assert.Null(scheduler.getFullCachePathForFile(".TMPnone.gpx", folder));

            // Same size and date as on the server: kept as it is. An older date: fetched again.
            string fresh = scheduler.getFullCachePathForFile("1011.gpx", folder), stale = scheduler.getFullCachePathForFile("1012.gpx", folder);
            DateTime freshDate = File.GetLastWriteTime(fresh), staleDate = File.GetLastWriteTime(stale);
            // The fresh file is overwritten with zeros of the same length and its date restored,
            // so only size and date could tell it apart.
            File.WriteAllBytes(fresh, new byte[ServerFile("1011.gpx").Length]);
            File.SetLastWriteTime(fresh, freshDate);
            // The stale file's date is moved back one day.
            File.SetLastWriteTime(stale, staleDate.AddDays(-1));
            // A service that answers no HEAD gives no size or date to check its cached answer by: fetched again.
            string answer = Path.Combine(SKCostants.CachePath, folder, "category.json");
            File.WriteAllText(answer, "{}");
            var again = new Downloads();
            var second = new SKDownloadScheduler();
            again.Tasks = new[] { "1011.gpx", "1012.gpx" }.Select(n => second.createUrlTask(server + "/files/gpx/" + n, n, folder, again)).ToList();
            again.Tasks.Add(second.createUrlTask(server + "/api/it/category", "category.json", folder, again));
            // This pass does not analyse first: each task checks its cached file when it starts.
            again.Run(second, false);

            // The zeros stay, so the fresh file was kept on size and date without its contents
            // being compared.
            Assert.Equal(new byte[ServerFile("1011.gpx").Length], File.ReadAllBytes(fresh));
            Assert.Equal(ServerFile("1012.gpx"), File.ReadAllBytes(stale));
            // The refetched file gets the same date as the first download.
            Assert.Equal(staleDate, File.GetLastWriteTime(stale));
            Assert.StartsWith("{\"Result\":true", File.ReadAllText(answer));
            // The task that kept its fresh file can run again.
            second.pushTask(again.Tasks[0]);
            Assert.Equal(2, again.Events.Count(e => e == "finished 1011.gpx"));

            // A HEAD that gives no length adds no size.
            var third = new SKDownloadScheduler();
            var unsized = new Downloads();
            // The second server answers only the HEAD, with no Content-Length, and never answers
            // the download that follows.
            unsized.Tasks = new List<SKDownloadTask> { third.createUrlTask(server + "/files/gpx/1011.gpx", "1011.gpx", folder, unsized, false), third.createUrlTask(Answering("HTTP/1.1 200 OK", new byte[0]), "unsized.bin", folder, unsized, false) };
            third.listener = unsized;
            third.downloadAll(unsized.Tasks, true);
            Assert.True(SpinWait.SpinUntil(() => unsized.Events.Contains("completed 1011.gpx True"), 10000), string.Join(";", unsized.Events));
            // The total holds only the 1011 length: the HEAD without a length added nothing.
            Assert.Equal((ulong)ServerFile("1011.gpx").Length, third.totalDownloadSize);
            // Aborting ends the task whose download never gets an answer.
            third.abortTask(unsized.Tasks[1]);
        }

        [Fact]
        public void DownloadTask_BlockingStart_ReportsAFailureAsSuch_AndHandsAFreshFileOverEachTime()
        {
            string cache = Path.Combine(SKCostants.CachePath, folder);
            Directory.CreateDirectory(cache);
            var caller = new Downloads();
            // A true fifth argument forces the download. The missing file gives exactly one event,
            // a failure.
            new SKDownloadTask(server + "/files/gpx/none.gpx", caller, null, cache, true, "none.gpx").startSyncDownload();
            Assert.Equal(new[] { "failed none.gpx" }, caller.Events);

            // A forced download puts a fresh copy in the cache; a task that checks it first hands it over at each start.
            new SKDownloadTask(server + "/files/gpx/1011.gpx", caller, null, cache, true, "1011.gpx").startSyncDownload();
            var task = new SKDownloadTask(server + "/files/gpx/1011.gpx", caller, null, cache, false, "1011.gpx");
            // Three starts of a task that checks its cache first give three completions, which
            // with the forced one make the four counted below.
            for (int i = 0; i < 3; i++) task.startSyncDownload();
            // A success with no content brings no file: a failure, and the cached copy stays.
            new SKDownloadTask(Answering("HTTP/1.1 204 No Content", new byte[0]), caller, null, cache, true, "1011.gpx").startSyncDownload();
            Assert.Equal(ServerFile("1011.gpx"), File.ReadAllBytes(task.getFilePath()));
            Assert.Equal(4, caller.Events.Count(e => e == "completed 1011.gpx True"));
            Assert.Equal("failed 1011.gpx", caller.Events.Last());
        }

        [Fact]
        public async Task StoreLocatorLogger_CompletesLogsWithThePlace_AndSendsThemAgainOnItsTimer()
        {
            // Localization is shared by the whole process, so it is set up only if no other test
            // already did.
            if (!SKLocalization.HasInstance) SKLocalization.initSharedInstance(null, new string[] { "it" }, "it", false, true);
            var gps = new Gps();
            SKLocationManager previous = SKLocationManager.Instance;
            // The global instance is swapped for the fake device and restored in the finally
            // block.
            SKLocationManager.Instance = gps;
            // The log service is down at first: its address is taken and freed.
            WebApplication logServer = Server.ReplacementServer.Start();
            string logUrl = logServer.Urls.First();
            // Starting and stopping the server reserves an address on which nothing listens until
            // the server is restarted.
            await logServer.StopAsync();

            var logger = new SKStoreLocatorLogger(logUrl, "7", "guida", "segreta", "Sentieri", 2);
            // Measures from the logger's creation, so the wait below ends 2.5 s after the logger
            // started.
            var clock = Stopwatch.StartNew();
            logger.logUserOperation(SKStoreLocatorLogOperation.StoreView, "12");
            // The first operation waits for the position; the second finds it. The wait holds this thread, so that a busy
            // thread pool cannot push the position past the timer's first send.
            Thread.Sleep(300);
            gps.moveTo(45.81, 9.21);
            logger.logUserOperation(SKStoreLocatorLogOperation.EventView, "3", "5");
            // The timer's first send (after 2 s) finds the service down; the next ones find it up.
            await Task.Delay((int)Math.Max(0, 2500 - clock.ElapsedMilliseconds));
            logServer = Server.ReplacementServer.Start(new Uri(logUrl).Port);
            try
            {
                var client = new HttpClient();
                JsonElement[] logs = new JsonElement[0];
                // Polls up to 50 times, 200 ms apart, so up to 10 s, until both logs have reached
                // the service.
                for (int i = 0; i < 50 && logs.Length < 2; i++)
                {
                    await Task.Delay(200);
                    logs = JsonDocument.Parse(await client.GetStringAsync(logUrl + "/Almemex_service_storelocator")).RootElement.EnumerateArray().ToArray();
                }
                // The names are sorted, so the order of the sends does not matter. "3-5" shows the
                // two parameters of the second operation joined by a dash.
                Assert.Equal(new[] { "eventView 3-5", "storeView 12" }, logs.Select(l => l.GetProperty("name/service_name").GetString() + " " + l.GetProperty("name/service_param").GetString()).OrderBy(s => s));
                foreach (JsonElement log in logs)
                {
                    // Both logs carry the place the fixture server's geocoding gave for the
                    // position, with the coordinates sent as strings.
                    Assert.Equal("Rovere|CS|IT|45.81|9.21", string.Join("|", new[] { "city", "subadministrative_area", "country", "latitude", "longitude" }.Select(k => log.GetProperty("name/" + k).GetString())));
                    // Of these keys, only the app id has the "name/" prefix.
                    Assert.Equal("Sentieri|7|guida|segreta", string.Join("|", new[] { "name/app_id", "company_id", "username", "pswhash" }.Select(k => log.GetProperty(k).GetString())));
                }
            }
            finally
            {
                await logServer.StopAsync();
                SKLocationManager.Instance = previous;
                // Keeps the logger referenced up to here, so that neither it nor its timer can be
                // collected while the test is still waiting for its sends.
                GC.KeepAlive(logger);
            }
        }

        [Fact]
        public void LocationManager_NotifiesItsListeners_MeasuresDistances_AndReverseGeocodes()
        {
            var gps = new Gps();
            var listener = new Listener();
            gps.addListener(listener);
            // The listener is added twice but hears "ready" and the first move only once, so a
            // duplicate add has no effect.
            gps.addListener(listener);
            gps.start();
            gps.moveTo(46.1, 9.4);
            gps.removeListener(listener);
            // After its removal the listener misses this move, though lastLocation still changes.
            gps.moveTo(45.8, 9.2);
            Assert.Equal(new[] { "ready", "46.1,9.4" }, listener.Events);
            Assert.Equal(45.8, gps.lastLocation.latitude);

            // The distance is in metres. 0.3° of latitude is about 33.4 km and 0.2° of longitude
            // near 46° about 15.5 km, which gives roughly 36.8 km.
            Assert.InRange(new SKLocation(46.1, 9.4, 0).distanceFromLocation(gps.lastLocation), 36700, 36850);
            Assert.Equal(0, gps.lastLocation.distanceFromCoordinates(45.8, 9.2));
            // A null location gives double.MaxValue rather than throwing.
            Assert.Equal(double.MaxValue, SKLocationManager.distanceBetweenLocations(gps.lastLocation, null));

            // A listener that leaves from its own update does not keep the next one from hearing it.
            var leaving = new Listener { LeavesOnUpdate = true };
            gps.addListener(leaving);
            gps.addListener(listener);
            // Leaving hears 45.9 and removes itself. The listener added after it still hears that
            // update, and then the next move alone.
            gps.moveTo(45.9, 9.3);
            gps.moveTo(46.0, 9.3);
            Assert.Equal(new[] { "45.9,9.3" }, leaving.Events);
            Assert.Equal(new[] { "ready", "46.1,9.4", "45.9,9.3", "46,9.3" }, listener.Events);

            var at = new SKLocation(45.93, 9.07, 0);
            SKGeoPosition place = SKLocationManager.reverseGeocode(at);
            // The result carries the very SKLocation object that was passed in.
            Assert.Same(at, place.location);
            Assert.Equal("Lungolago 10, Porto Verde LV, Italia IT", string.Join(" ", place.address, place.streetNumber + ",", place.city, place.district + ",", place.country, place.countryCode));
        }
    }
}
