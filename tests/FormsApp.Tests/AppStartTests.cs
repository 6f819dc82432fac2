/*
 * Runs the app's startup the way Android drives it, against a replacement server started
 * in-process, and checks what the first screens show. Start clears the main loop and the app
 * context, points the app at a base URL through an environment variable, then runs create and
 * resume on the loop. ShowsHome and WaitForAlert then pump the loop until the home page or an
 * alert appears. The constructor roots the app folders in a fresh temp folder for each test.
 * Dispose stops every server the test started, clears the environment variables the tests set,
 * restores the culture and deletes the folder. These settings are process-wide, so the class sits
 * in the "Forms" xUnit collection, which keeps it from running in parallel with the other classes
 * in that collection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using FormsApp.Droid;
using FormsApp.Pages;
using FormsApp.ViewModels;
using Microsoft.AspNetCore.Builder;
using TaltaDex;
using TaltaDex.Helpers;
using Xamarin.Forms;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// The app started as Android starts it: MainActivity created, OnCreate and OnResume on the host stand-in, with the
    /// replacement server in-process and the app folders (so the cached answers) in a folder of each test.
    /// </summary>
    [Collection("Forms")]
    public class AppStartTests : IDisposable
    {
        /// <summary>
        /// The "N" Guid gives each test its own folder, so answers cached by one test are never
        /// read by another. The stopped-server test relies on the cache written by its own first
        /// start.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "app-start-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every server StartServer starts is kept here so that Dispose can stop it, and so that a
        /// test can stop one itself, as the sign-in error test does with servers[0].
        /// </summary>
        readonly List<WebApplication> servers = new List<WebApplication>();
        /// <summary>
        /// Captured at construction so that Dispose can restore it after a test changes
        /// CurrentCulture.
        /// </summary>
        readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public AppStartTests()
        {
            SKCostants.BasePath = folder;
            // Clears a permission setting left over from an earlier test, so each test starts with
            // it unset unless it sets it.
            Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED", null);
        }

        public void Dispose()
        {
            foreach (var server in servers)
                server.StopAsync().Wait();
            Environment.SetEnvironmentVariable("LORVELOR_BASE_URL", null);
            Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED", null);
            Environment.SetEnvironmentVariable("SIGNIN_GOOGLE_ACCOUNT", null);
            Environment.SetEnvironmentVariable("SIGNIN_FACEBOOK_ACCOUNT", null);
            CultureInfo.CurrentCulture = culture;
            // Deletion is best effort: an IOException is swallowed so that cleanup never fails the
            // test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        string StartServer(int port = 0)
        {
            var server = Server.ReplacementServer.Start(port);
            servers.Add(server);
            // Only the first listening address is used as the app's base URL.
            return server.Urls.First();
        }

        // An address where no server listens (a free port).
        string NoServer()
        {
            // The server is started and stopped at once, so the address has no listener. Its port
            // number can still be handed to StartServer(port) later, which is how the retry test
            // brings the server back.
            var server = Server.ReplacementServer.Start();
            string url = server.Urls.First();
            server.StopAsync().Wait();
            return url;
        }

        internal static MainActivity Start(string baseUrl)
        {
            Environment.SetEnvironmentVariable("LORVELOR_BASE_URL", baseUrl);
            // The loop is cleared and a new Application context is installed before the activity
            // is created, so nothing queued by an earlier start leaks in. Create then resume run
            // in the order Android calls them, and null saved state means a fresh start.
            MainLoop.Clear();
            Android.App.Application.Context = new Android.App.Application();
            var activity = new MainActivity();
            MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
            return activity;
        }

        internal static bool ShowsHome(MainActivity activity)
        {
            // Home only counts once no dialog is on top, so a start that leaves an alert over the
            // home page fails. The wait gives up after 30000 ms.
            return MainLoop.RunUntil(() => activity.CurrentPage is AppHomePage && Dialog.Top == null, 30000);
        }

        internal static AlertDialog WaitForAlert()
        {
            // The wait result is ignored. On a timeout Top is not an AlertDialog, the cast yields
            // null, and callers assert on that null.
            MainLoop.RunUntil(() => Dialog.Top is AlertDialog, 30000);
            return Dialog.Top as AlertDialog;
        }

        /// <summary>
        /// Depth first, parent before children, so the texts come out in the order the menu
        /// assertion lists them. A Label with null text yields null, which the callers filter out.
        /// </summary>
        static IEnumerable<string> Texts(Element element)
        {
            if (element is Label label)
                yield return label.Text;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (string text in Texts(child))
                    yield return text;
        }

        [Fact]
        public void Start_LoadsTheCategoriesAndShowsTheHomeMenu()
        {
            // A device in another language: the app asks for its content in the language it shows.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var activity = Start(StartServer());

            Assert.True(ShowsHome(activity));
            // Null and empty texts are dropped first, so only labels that show something are
            // compared, in tree order.
            Assert.Equal(new[] { "A piedi", "In bici", "Regioni", "Natura e cultura", "Il progetto", "I miei preferiti" }, Texts(activity.CurrentPage).Where(t => !string.IsNullOrEmpty(t)));
            Assert.Equal("it", AppSingleton.Instance.lc);
            Assert.Equal(new int?[] { 55, 56, 65 }, new[] { AppSingleton.Instance.CategoryHome.ID, AppSingleton.Instance.CategoryRegion.ID, AppSingleton.Instance.CategoryMyBest.ID });
        }

        [Fact]
        public void Start_WithoutServerAndCache_OffersRetry_ThatReachesHomeOnceTheServerIsBack()
        {
            // A dead address combined with this test's fresh folder means the app has neither a
            // server nor a cache.
            string url = NoServer();
            var activity = Start(url);

            var alert = WaitForAlert();
            Assert.NotNull(alert);
            Assert.Equal(SKLocalization.Instance.localizedString("update_failed"), alert.Message);
            Assert.Equal(new[] { "Riprova" }, alert.Choices);

            // Reuses the failed address's port, so the retry reaches the new server at the URL the
            // app already holds.
            StartServer(new Uri(url).Port);
            MainLoop.Run(() => alert.Choose("Riprova"));
            Assert.True(ShowsHome(activity));
        }

        [Fact]
        public void Start_WithServerStopped_ComesUpFromTheCachedAnswers()
        {
            // The first start fills this test's cache. The second start, against a dead address,
            // must come up from that cache alone.
            Assert.True(ShowsHome(Start(StartServer())));

            var activity = Start(NoServer());

            Assert.True(ShowsHome(activity));
            // Six is the same number of menu entries the first test lists.
            Assert.Equal(6, Texts(activity.CurrentPage).Count(t => !string.IsNullOrEmpty(t)));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Resume_SetsLocationEnabledFromThePermission(bool granted)
        {
            Environment.SetEnvironmentVariable("ANDROID_PERMISSIONS_GRANTED", granted ? "true" : "false");
            // Starting from the opposite value shows that resume really sets the flag rather than
            // leaving it as it was.
            AppSingleton.IsLocationEnabled = !granted;

            // With no server the start ends in the retry alert. Waiting for that alert lets resume
            // run before the flag is read.
            Start(NoServer());
            WaitForAlert();

            Assert.Equal(granted, AppSingleton.IsLocationEnabled);
        }

        // The user button of the home page (nobody signed in) opens the access page.
        MainActivity OpenAccess()
        {
            // Clearing the stored token and user name makes the home page find nobody signed in.
            SKProperties.SetValue("TokenString", null);
            SKProperties.SetValue("Username", null);
            var activity = Start(StartServer());
            Assert.True(ShowsHome(activity));
            ((AppHomeViewModel)activity.CurrentPage.BindingContext).UserCommand.Execute(null);
            Assert.True(MainLoop.RunUntil(() => activity.CurrentPage is AppUserAccessPage));
            return activity;
        }

        [Theory]
        [InlineData("SIGNIN_GOOGLE_ACCOUNT")]
        [InlineData("SIGNIN_FACEBOOK_ACCOUNT")]
        public void SignIn_WithANewAccount_OpensTheRegistrationFilledWithIt(string setting)
        {
            // Comma-separated account fields in this order: id, e-mail, first name, last name,
            // picture address. The registration fields are checked against them below.
            Environment.SetEnvironmentVariable(setting, "id-7,mario.rossi@app.example,Mario,Rossi,https://pics.example/mario.jpg");
            var activity = OpenAccess();
            var access = (AppUserAccessViewModel)activity.CurrentPage.BindingContext;

            // The setting under test decides which provider command is executed.
            MainLoop.Run(() => (setting == "SIGNIN_GOOGLE_ACCOUNT" ? access.GoogleCommand : access.FacebookCommand).Execute(null));

            Assert.True(MainLoop.RunUntil(() => activity.CurrentPage is AppUserRegistrationPage));
            var user = ((AppUserRegistrationViewModel)activity.CurrentPage.BindingContext).UserDetail;
            Assert.Equal(new[] { "Mario", "Rossi", "mario.rossi@app.example", "https://pics.example/mario.jpg" }, new[] { user.FirstName, user.LastName, user.Email, user.UrlAvatar });
        }

        [Theory]
        [InlineData("SIGNIN_GOOGLE_ACCOUNT")]
        [InlineData("SIGNIN_FACEBOOK_ACCOUNT")]
        public void SignIn_WithTheServerGone_TellsTheError(string setting)
        {
            Environment.SetEnvironmentVariable(setting, "id-7,mario.rossi@app.example,Mario,Rossi");
            var activity = OpenAccess();
            var access = (AppUserAccessViewModel)activity.CurrentPage.BindingContext;
            // The server stops only after the access page is up, so the sign-in request itself is
            // what fails.
            servers[0].StopAsync().Wait();

            MainLoop.Run(() => (setting == "SIGNIN_GOOGLE_ACCOUNT" ? access.GoogleCommand : access.FacebookCommand).Execute(null));

            // The null-conditional turns a missing alert into a title mismatch rather than an
            // exception. The page must stay on the access page.
            Assert.Equal("Errore", WaitForAlert()?.Title);
            Assert.IsType<AppUserAccessPage>(activity.CurrentPage);
        }

        [Fact]
        public void SignIn_Cancelled_TellsTheUser()
        {
            var access = (AppUserAccessViewModel)OpenAccess().CurrentPage.BindingContext;

            // No account variable is set in this test, because Dispose clears both after every
            // test, so the sign-in ends as cancelled.
            MainLoop.Run(() => access.GoogleCommand.Execute(null));

            Assert.Equal("Accesso annullato.", WaitForAlert()?.Message);
        }
    }
}
