/*
 * These tests drive the app's user screens end to end: each test starts the app as MainActivity
 * against its own in-process replacement server and works through view-model commands, pumping
 * MainLoop until the expected page shows. Start, Shows, Do and Await are chained in that order:
 * launch and reach home, wait for a page, run a command on the current page's view model, or run a
 * task on the loop and wait for its result. State is shared through AppSingleton.Instance and
 * through SKProperties, which is stored under a per-instance folder. The constructor and Dispose
 * clear the stored credentials, and Dispose also stops the server and clears the process-wide
 * environment variables the tests set.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Droid;
using FormsApp.Pages;
using FormsApp.ViewModels;
using Microsoft.AspNetCore.Builder;
using TaltaDex.Helpers;
using Xamarin.Forms;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// The user's screens as the user goes through them from the home page: access, login, registration and profile,
    /// social sign-in, bookmarks and the MyBest page; the app started as MainActivity with the replacement server in-process.
    /// </summary>
    [Collection("Forms")]
    public class UserScreensTests : IDisposable
    {
        /// <summary>
        /// The replacement server accepts this pair and already holds a user with this email whose
        /// first name is Walter; the registration test relies on that to get the duplicate-email
        /// error.
        /// </summary>
        const string Email = "walker.test@app.example", Password = "<PASSWORD>";
        /// <summary>
        /// Unique per test instance and removed in Dispose, so stored properties never carry over
        /// from another test.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "user-screens-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Started on construction, so each test has its own server, and it is stopped in Dispose.
        /// </summary>
        readonly WebApplication server = Server.ReplacementServer.Start();
        /// <summary>
        /// Null until Start runs; Current dereferences it.
        /// </summary>
        MainActivity activity;

        public UserScreensTests()
        {
            // Set before anything reads properties, so the SignedOut writes and everything the app
            // stores land in this folder.
            SKCostants.BasePath = folder;
            SignedOut();
        }

        public void Dispose()
        {
            // Queued main-loop work runs first, while the server is still up and before the
            // credentials are cleared.
            MainLoop.RunUntilIdle();
            SignedOut();
            server.StopAsync().Wait();
            // Environment variables are process-wide, so clearing them keeps the next test from
            // inheriting a server URL or a social account.
            Environment.SetEnvironmentVariable("LORVELOR_BASE_URL", null);
            Environment.SetEnvironmentVariable("SIGNIN_GOOGLE_ACCOUNT", null);
            Environment.SetEnvironmentVariable("SIGNIN_FACEBOOK_ACCOUNT", null);
            // A folder that is still in use is left behind instead of failing the teardown.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Nulls the token and the stored credentials so the next app start finds no user to sign
        /// in.
        /// </summary>
        static void SignedOut()
        {
            SKProperties.SetValue("TokenString", null);
            SKProperties.SetValue("Username", null);
            SKProperties.SetValue("Password", null);
        }

        /// <summary>
        /// Static access to the process-wide singleton, so anything it holds persists across the
        /// Start calls made within one test.
        /// </summary>
        static AppSingleton appI { get { return AppSingleton.Instance; } }
        Page Current { get { return activity.CurrentPage; } }
        /// <summary>
        /// A fresh client on each access, used to read users straight from the server rather than
        /// from the app's state.
        /// </summary>
        static IUsers Users { get { return new Users(new LorvelordelloSpirito()); } }

        /// <summary>
        /// A second call within a test launches a new activity while the stored properties remain,
        /// which is what the restart test relies on.
        /// </summary>
        void Start()
        {
            activity = AppStartTests.Start(server.Urls.First());
            Assert.True(AppStartTests.ShowsHome(activity));
            MainLoop.RunUntilIdle();
        }

        T Shows<T>() where T : Page
        {
            // Waiting until no dialog is on top means a pending alert fails the check; the failure
            // message names both the expected and the shown page.
            Assert.True(MainLoop.RunUntil(() => Current is T && Dialog.Top == null), "expected " + typeof(T).Name + ", shown " + Current?.GetType().Name);
            return (T)Current;
        }

        /// <summary>
        /// The current page's BindingContext must be a T, or the cast throws; the command runs on
        /// the main loop with no parameter, and the view model is returned for further checks.
        /// </summary>
        T Do<T>(Func<T, System.Windows.Input.ICommand> command)
        {
            var vm = (T)Current.BindingContext;
            MainLoop.Run(() => command(vm).Execute(null));
            return vm;
        }

        static T Await<T>(Func<System.Threading.Tasks.Task<T>> start)
        {
            System.Threading.Tasks.Task<T> task = null;
            // The task is started inside the loop so its continuations run there; the loop is then
            // pumped until the task completes, with 30000 as the limit.
            MainLoop.Run(() => task = start());
            Assert.True(MainLoop.RunUntil(() => task.IsCompleted, 30000));
            // On a faulted task, Result rethrows the failure wrapped in an AggregateException.
            return task.Result;
        }

        static void SignIn()
        {
            // Signs in through the singleton, without the screens.
            Assert.True(Await(() => appI.Login(Email, Password)));
            // The login is treated as settled only once the MyBest data has loaded.
            Assert.True(MainLoop.RunUntil(() => appI.MyBestDatas != null));
        }

        [Fact]
        public void Login_FromTheUserButton_BadCredentialsAreTold_GoodOnesSignInAndGoBack()
        {
            Start();
            Do<AppHomeViewModel>(vm => vm.UserCommand);
            Shows<AppUserAccessPage>();
            Do<AppUserAccessViewModel>(vm => vm.LoginCommand);
            Shows<AppLoginPage>();

            // The form is filled through the view model, bypassing the entry controls.
            var login = (AppLoginViewModel)Current.BindingContext;
            login.Email = Email;
            login.Password = "wrong";
            MainLoop.Run(() => login.SubmitCommand.Execute(null));
            // Wrong credentials must raise an alert and must not open a session.
            Assert.Equal("Email o password non validi.", AppStartTests.WaitForAlert()?.Message);
            Assert.False(appI.IsSessionValid());

            // The alert has to be closed before retrying, since Shows waits for no dialog on top.
            MainLoop.Run(() => ((AlertDialog)Dialog.Top).Choose(0));
            login.Password = Password;
            MainLoop.Run(() => login.SubmitCommand.Execute(null));
            // A successful login returns to the access page rather than to home.
            Shows<AppUserAccessPage>();
            Assert.Equal(Email, appI.LorvelorUser.Email);
        }

        [Fact]
        public void Restart_WithAStoredUser_SignsInByItself()
        {
            Start();
            SignIn();

            // The second launch finds the credentials stored by SignIn in the same folder.
            Start();

            // Signing in on start is asynchronous, so the user has to be awaited.
            Assert.True(MainLoop.RunUntil(() => appI.LorvelorUser != null));
            Assert.Equal(Email, appI.LorvelorUser.Email);
            Assert.True(appI.IsSessionValid());
        }

        [Fact]
        public void ValidLogin_WithCredentialsTheServerRejects_GivesNoSession()
        {
            Start();
            // Credentials are set on the singleton directly; ValidLogin returns null when the
            // server rejects them.
            appI.username = Email;
            appI.password = "wrong";

            Assert.Null(Await(() => appI.ValidLogin()));
            Assert.False(appI.IsSessionValid());
        }

        [Fact]
        public void Register_WithANewEmail_CreatesTheUserOnTheServerAndSignsIn()
        {
            Start();
            Do<AppHomeViewModel>(vm => vm.UserCommand);
            Shows<AppUserAccessPage>();
            Do<AppUserAccessViewModel>(vm => vm.RegisterCommand);
            Shows<AppUserRegistrationPage>();

            // Saving the empty form only flags the email as invalid.
            var registration = Do<AppUserRegistrationViewModel>(vm => vm.SaveCommand);
            Assert.False(registration.IsEmailValid);
            registration.UserDetail = new User(null, "Eva", "Neri", Email, "altra");
            MainLoop.Run(() => registration.SaveCommand.Execute(null));
            Assert.Equal("Email già registrata", AppStartTests.WaitForAlert()?.Message);
            MainLoop.Run(() => ((AlertDialog)Dialog.Top).Choose(0));
            Assert.False(appI.IsSessionValid());
            // The failed registration leaves the existing server user unchanged.
            Assert.Equal("Walter", Users.GetAsync("it", Email).Result.ResponseData.FirstName);
            registration.UserDetail = new User(null, "Lucia", "Bianchi", "lucia.bianchi@app.example", "segreta");
            MainLoop.Run(() => registration.SaveCommand.Execute(null));

            // A successful registration goes to the access page with a session open.
            Shows<AppUserAccessPage>();
            Assert.True(appI.IsSessionValid());
            Assert.Equal("Lucia", Users.GetAsync("it", "lucia.bianchi@app.example").Result.ResponseData.FirstName);
        }

        [Fact]
        public void Profile_ShowsTheUser_AndSavingUpdatesTheServer()
        {
            Start();
            SignIn();
            Do<AppHomeViewModel>(vm => vm.UserCommand);
            // With a session, the user button opens the registration page as a profile filled from
            // the signed-in user.
            Shows<AppUserRegistrationPage>();
            var profile = (AppUserRegistrationViewModel)Current.BindingContext;
            Assert.Equal(new[] { "Walter", "Test", Email }, new[] { profile.UserDetail.FirstName, profile.UserDetail.LastName, profile.UserDetail.Email });
            Assert.True(profile.IsUserLogged);

            profile.UserDetail.FirstName = "Walt";
            profile.UserDetail.Newsletter = true;
            MainLoop.Run(() => profile.SaveCommand.Execute(null));

            // Saving the profile returns to home and updates both the server and the singleton's
            // user.
            Shows<AppHomePage>();
            User saved = Users.GetAsync("it", Email).Result.ResponseData;
            Assert.Equal("Walt", saved.FirstName);
            Assert.True(saved.Newsletter);
            Assert.Equal("Walt", appI.LorvelorUser.FirstName);
        }

        [Fact]
        public void Profile_PrivacyOpensItsDocument_LogoutEndsTheSession()
        {
            Start();
            SignIn();
            Do<AppHomeViewModel>(vm => vm.UserCommand);
            Shows<AppUserRegistrationPage>();

            Do<AppUserRegistrationViewModel>(vm => vm.PrivacyCommand);
            // The privacy command opens the document whose COID is Global.PrivacyInfoId.
            Assert.Equal(Global.PrivacyInfoId, ((AppBomDocumentViewModel)Shows<AppBomDocumentPage>().BindingContext).Document.COID);
            Do<AppBaseViewModel>(vm => vm.BackCommand);
            Shows<AppUserRegistrationPage>();

            Do<AppUserRegistrationViewModel>(vm => vm.LogoutCommand);
            Shows<AppHomePage>();
            Assert.False(appI.IsSessionValid());
            Assert.Null(appI.LorvelorUser);
            // After logout the stored username reads back as an empty string.
            Assert.Equal("", SKProperties.GetValue("Username"));
        }

        // A user on the server signs in with the account: the first time the account is stored on the user, then it is
        // the user's key.
        [Theory]
        [InlineData("SIGNIN_GOOGLE_ACCOUNT")]
        [InlineData("SIGNIN_FACEBOOK_ACCOUNT")]
        public void SignIn_WithAnAccountOnTheServer_SignsInAndGoesBack(string setting)
        {
            // Comma-separated fields: account id, email, first name, last name, avatar URL.
            Environment.SetEnvironmentVariable(setting, "id-1," + Email + ",Walter,Test,https://pics.example/walter.jpg");
            bool google = setting == "SIGNIN_GOOGLE_ACCOUNT";
            Start();
            for (int time = 0; time < 2; time++)
            {
                Do<AppHomeViewModel>(vm => vm.UserCommand);
                Shows<AppUserAccessPage>();
                Do<AppUserAccessViewModel>(vm => google ? vm.GoogleCommand : vm.FacebookCommand);

                Shows<AppHomePage>();
                Assert.True(appI.IsSessionValid());
                Assert.Equal(Email, appI.LorvelorUser.Email);
                User user = Users.GetAsync("it", Email).Result.ResponseData;
                Assert.Equal("id-1", google ? user.GoogleToken : user.FbToken);
                Assert.Equal("https://pics.example/walter.jpg", user.UrlAvatar);
                // Logging out at the end of each round makes the second round start signed out
                // again.
                MainLoop.Run(() => appI.Logout());
            }
        }

        // The server goes away once the account is found: the sign-in tells the error and stays on the access page.
        [Theory]
        [InlineData("SIGNIN_GOOGLE_ACCOUNT")]
        [InlineData("SIGNIN_FACEBOOK_ACCOUNT")]
        public void SignIn_WithAnAccountOnTheServer_TheServerGoneAfterTheLookup_TellsTheError(string setting)
        {
            // Here the account carries no avatar URL, only four fields.
            Environment.SetEnvironmentVariable(setting, "id-1," + Email + ",Walter,Test");
            Start();
            // The client is given a callback that returns the server's StopAsync task for a POST
            // request and a completed task for any other.
            appI.apiClient = new RoadmapScreensTests.HeldClient(r => r.Method == HttpMethod.Post ? server.StopAsync() : Task.CompletedTask);
            Do<AppHomeViewModel>(vm => vm.UserCommand);
            Shows<AppUserAccessPage>();
            Do<AppUserAccessViewModel>(vm => setting == "SIGNIN_GOOGLE_ACCOUNT" ? vm.GoogleCommand : vm.FacebookCommand);

            Assert.Equal("Errore", AppStartTests.WaitForAlert()?.Title);
            // A failed sign-in leaves the access page current.
            Assert.IsType<AppUserAccessPage>(Current);
        }

        [Fact]
        public void Bookmark_WithoutASession_OpensTheAccessPage()
        {
            Start();
            var roadmap = Bookmarkable()[0];
            // Navigates straight to the detail page with no session open.
            MainLoop.Run(() => appI.NavigationService.Navigate<AppRoadmapDetailPage>(roadmap));
            Shows<AppRoadmapDetailPage>();

            Do<AppBaseViewModel>(vm => vm.ToggleBookmarkCommand);

            Shows<AppUserAccessPage>();
        }

        // Roadmap 101, its first POI and its first news item.
        static object[] Bookmarkable()
        {
            // Order matters: index 0 is roadmap 101, index 1 its first POI, index 2 its first news
            // item, matching the pages array and the MyBest checks.
            var client = new LorvelordelloSpirito();
            return new object[]
            {
                new RoadmapOperations(client).GetAsync("it", 101, null).Result.ResponseData,
                new Poi(client).GetByRoadmapAsync("it", 101).Result.ResponseData.First(),
                new NewsOperations(client).GetByRoadMapAsync("it", 101).Result.ResponseData.First()
            };
        }

        [Fact]
        public void Bookmark_OnRoadmapPoiAndNews_AddsOnTheServer_ASecondTapRemoves()
        {
            Environment.SetEnvironmentVariable("LORVELOR_BASE_URL", server.Urls.First());
            object[] items = Bookmarkable();
            Type[] pages = { typeof(AppRoadmapDetailPage), typeof(AppPoiDetailPage), typeof(AppNewsDetailPage) };
            Start();
            SignIn();

            for (int i = 0; i < items.Length; i++)
            {
                // Both lambdas capture the loop variable i, so they must run within this
                // iteration.
                MainLoop.Run(() => appI.NavigationService.Navigate(pages[i], items[i]));
                Assert.True(MainLoop.RunUntil(() => Current.GetType() == pages[i] && Dialog.Top == null));
                var detail = (AppBaseViewModel)Current.BindingContext;
                // The roadmap and the POI reload themselves from the server (raising IsBookmark) and set MapForm last.
                Assert.True(MainLoop.RunUntil(() => !(detail is AppRoadmapDetailViewModel r && r.MapForm == null) && !(detail is AppPoiDetailViewModel p && p.MapForm == null)));
                Assert.False(detail.IsBookmark);
                // Subscribed after the reload, so only the taps' IsBookmark notifications are
                // counted; waiting for one and then two means each tap's round trip has finished.
                var changes = 0;
                detail.PropertyChanged += (s, e) => changes += e.PropertyName == "IsBookmark" ? 1 : 0;
                // Exactly one button on the page may be bound to the toggle command, or Single
                // throws.
                var button = AllButtons(Current).Single(b => b.Command == detail.ToggleBookmarkCommand);

                MainLoop.Run(() => button.SendClicked());
                Assert.True(MainLoop.RunUntil(() => changes == 1));
                Assert.True(detail.IsBookmark);
                Assert.Contains(MyBestIds(), id => id == AppSingleton.GetIdValue(items[i]));

                MainLoop.Run(() => button.SendClicked());
                Assert.True(MainLoop.RunUntil(() => changes == 2));
                Assert.False(detail.IsBookmark);
                Assert.DoesNotContain(MyBestIds(), id => id == AppSingleton.GetIdValue(items[i]));
            }
        }

        /// <summary>
        /// Walks LogicalChildren depth-first and yields every button at any depth, each parent
        /// before its descendants.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Button> AllButtons(Element e)
        {
            foreach (Element child in ((IElementController)e).LogicalChildren)
            {
                if (child is Button b)
                    yield return b;
                foreach (Button d in AllButtons(child))
                    yield return d;
            }
        }

        static int?[] MyBestIds()
        {
            // Reads the bookmarks from the server with the app's token, then flattens the four
            // lists into a single array of ids.
            MyBest best = new MyBestOperations(new LorvelordelloSpirito()).GetAsync("it", appI.TokenString).Result.ResponseData;
            return best.RoadmapByFoot.Select(r => r.ID).Concat(best.RoadmapByBike.Select(r => r.ID)).Concat(best.POI.Select(p => p.ID)).Concat(best.News.Select(n => n.ID)).ToArray();
        }

        [Fact]
        public void MyBestCell_ListsTheBookmarksByKind_AndOpensThem()
        {
            Start();
            SignIn();
            object[] items = Bookmarkable();
            foreach (object item in items)
                Assert.True(Await(() => appI.AddMyBest(item)));
            var home = (AppHomeViewModel)Current.BindingContext;

            // The test relies on menu item 5 being the MyBest cell, which the page check below
            // confirms.
            MainLoop.Run(() => home.MenuCellTappedCommand.Execute(home.MenuItems[5]));

            Shows<AppMyBestPage>();
            var best = (AppMyBestViewModel)Current.BindingContext;
            // Roadmap 101 is listed by foot and not by bike; the POI and the news item go to Items
            // in that order.
            Assert.Equal(new int?[] { 101 }, best.MyBest.RoadmapByFoot.Select(r => r.ID));
            Assert.Empty(best.MyBest.RoadmapByBike);
            Assert.Equal(new[] { typeof(POI), typeof(News) }, best.Items.Select(i => i.GetType()));

            // Items[1] is the news item, so its detail page opens; Items[0], the POI, is checked
            // after going back.
            MainLoop.Run(() => best.SelectedItem = best.Items[1]);
            Assert.Equal(AppSingleton.GetIdValue(items[2]), ((AppNewsDetailViewModel)Shows<AppNewsDetailPage>().BindingContext).NewsDetail.ID);
            Do<AppBaseViewModel>(vm => vm.BackCommand);
            Shows<AppMyBestPage>();
            MainLoop.Run(() => best.SelectedItem = best.Items[0]);
            Shows<AppPoiDetailPage>();
            Do<AppBaseViewModel>(vm => vm.BackCommand);
            Shows<AppMyBestPage>();
            // The roadmaps command opens the roadmap list page on the list it is given.
            MainLoop.Run(() => best.RoadmapsCommand.Execute(best.MyBest.RoadmapByFoot));
            var roadmaps = (AppRoadmapViewModel)Shows<AppRoadmapPage>().BindingContext;
            Assert.Equal(new int?[] { 101 }, roadmaps.DataSource.Select(r => r.ID));
        }
    }
}
