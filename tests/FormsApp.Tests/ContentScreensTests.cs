/*
 * Drives the running app from its home page to each content screen through the same commands and
 * list selections that a user's taps produce, then checks what the screen renders. The shared
 * fixture supplies the server and the base URL for the whole class. The constructor restarts the
 * app before every test and waits for the home page with no dialog and an idle loop. Shows<T>
 * waits until the current page is bound to a view model of type T that passes an optional
 * readiness check. Descendants and Shown flatten the page tree, list rows included, into the
 * visible texts, HTML and image paths that the assertions compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using com.braratro.lorvelor;
using com.braratro.lorvelor.Models;
using FormsApp.Core.Maps;
using FormsApp.Droid;
using FormsApp.Pages;
using FormsApp.ViewModels;
using FormsApp.Views;
using Xamarin.Forms;
using Xunit;

namespace FormsApp.Tests
{
    /// <summary>
    /// The content screens (regions, POI categories, POI and news detail, documents), reached as the user reaches them
    /// from the home page of the app started as MainActivity, with the replacement server in-process.
    /// </summary>
    [Collection("Forms")]
    public class ContentScreensTests : IClassFixture<FormsAppViewsTests.AppFixture>
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets a fresh activity.
        /// </summary>
        readonly MainActivity activity;

        // The fixture runs the replacement server and points the app at it; each test starts the app on the home page.
        public ContentScreensTests(FormsAppViewsTests.AppFixture app)
        {
            // Same start sequence as AppStartTests.Start, except the base URL, which the fixture
            // has already set.
            MainLoop.Clear();
            Android.App.Application.Context = new Android.App.Application();
            activity = new MainActivity();
            MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
            Assert.True(MainLoop.RunUntil(() => activity.CurrentPage is AppHomePage && Dialog.Top == null, 30000));
            // Drains queued work so that each test begins with nothing pending on the loop.
            MainLoop.RunUntilIdle();
        }

        /// <summary>
        /// Read on every use, so it is only valid while the home page is current.
        /// </summary>
        AppHomeViewModel Home { get { return (AppHomeViewModel)activity.CurrentPage.BindingContext; } }

        T Shows<T>(Func<T, bool> ready = null) where T : class
        {
            // Checks both the type and the readiness, so a page still loading its data is not
            // returned. CurrentPage can be null mid-navigation, which the ?. covers.
            Assert.True(MainLoop.RunUntil(() => activity.CurrentPage?.BindingContext is T vm && (ready == null || ready(vm)), 30000));
            // Draining after the match lets bindings and list rows settle before the test reads
            // them.
            MainLoop.RunUntilIdle();
            return (T)activity.CurrentPage.BindingContext;
        }

        // The page's elements, list rows included.
        static IEnumerable<Element> Descendants(Element e)
        {
            // ListView rows are not logical children, so for a list the views of its ViewCell
            // items are walked instead. Items that are not ViewCells are skipped by OfType.
            IEnumerable<Element> children = e is ListView list ? list.TemplatedItems.OfType<ViewCell>().Select(c => c.View) : ((IElementController)e).LogicalChildren;
            foreach (Element child in children)
            {
                yield return child;
                foreach (Element d in Descendants(child))
                    yield return d;
            }
        }

        // What the page shows: texts, web view HTML and image addresses.
        static List<string> Shown(Element page)
        {
            // Only an element that is itself invisible is dropped; its children are still walked.
            // Images yield just the URI's AbsolutePath, so comparisons hold whatever host and port
            // the server uses. Any other element maps to null and is removed with the empty
            // strings.
            return Descendants(page).Where(e => !(e is VisualElement v) || v.IsVisible).Select(e => e is Label l ? l.Text
                : e is WebView w ? (w.Source as HtmlWebViewSource)?.Html : e is Xamarin.Forms.Image i ? (i.Source as UriImageSource)?.Uri.AbsolutePath : null)
                .Where(t => !string.IsNullOrEmpty(t)).ToList();
        }

        [Fact]
        public void Regions_ListsTheRegionCategory_AndARegionOpensOnlyItsRoadmaps()
        {
            // Index 2 in the menu order that AppStartTests checks is the regions entry.
            MainLoop.Run(() => Home.MenuCellTappedCommand.Execute(Home.MenuItems[2]));
            var regions = Shows<AppRegionsViewModel>();
            // Strings starting with "/" are image paths. Removing them leaves only texts, and the
            // last three of those are the region names.
            Assert.Equal(new[] { "Valle del Larice", "Colline del Sole", "Lago Verde" }, Shown(activity.CurrentPage).Where(t => !t.StartsWith("/")).TakeLast(3));

            // The last ListView holds the regions. Setting SelectedItem produces the same effect
            // as tapping that row.
            MainLoop.Run(() => Descendants(activity.CurrentPage).OfType<ListView>().Last().SelectedItem = regions.Regions[1]);
            var roadmaps = Shows<AppRoadmapViewModel>(vm => vm.DataSource != null);
            Assert.Equal(new[] { "Anello dei Castelli" }, roadmaps.DataSource.Select(r => r.Name));
            MainLoop.Run(() => roadmaps.BikeCommand.Execute(null));
            // The bike command reloads the list asynchronously, so the test waits for the new
            // names instead of reading them at once.
            Assert.True(MainLoop.RunUntil(() => roadmaps.DataSource.Select(r => r.Name).SequenceEqual(new[] { "Ciclovia dei Vigneti" }), 30000));
        }

        [Fact]
        public void PoiCategories_ListsTheTypesInPairs_ATypeListsItsPois_AndAPoiOpensItsDetail()
        {
            MainLoop.Run(() => Home.MenuCellTappedCommand.Execute(Home.MenuItems[3]));
            var categories = Shows<AppPoiCategoriesViewModel>(vm => vm.Groups != null);
            // The first ListView holds the POI types, two per row.
            var rows = Descendants(activity.CurrentPage).OfType<ListView>().First().TemplatedItems.Select(c => ((ViewCell)c).View).ToList();
            // Each row's texts are joined with a space, so each expected string is one pair of
            // types.
            Assert.Equal(new[] { "Arte e cultura Natura", "Dove mangiare Dove dormire" }, rows.Select(r => string.Join(" ", Shown(r).Where(t => !t.StartsWith("/")))));

            // Children[1] of the first row's Grid is the second type in that pair.
            var natura = (View)((Grid)rows[0]).Children[1];
            // SendTapped fires the gesture recognizer just as a touch would.
            MainLoop.Run(() => ((TapGestureRecognizer)natura.GestureRecognizers[0]).SendTapped(natura));
            Assert.True(MainLoop.RunUntil(() => categories.Pois != null, 30000));
            Assert.Equal(new[] { "Cascata del Larice", "Belvedere del Lago" }, categories.Pois.Select(p => p.Name));
            // The type search sends no position: the rows show no distance.
            var poiRows = Descendants(activity.CurrentPage).OfType<ListView>().Last().TemplatedItems.Select(c => ((ViewCell)c).View);
            // Take(2) yields the type name followed directly by the first POI name, with no
            // distance text in between.
            Assert.Equal(new[] { "Natura", "Cascata del Larice" }, poiRows.SelectMany(Shown).Where(t => !t.StartsWith("/")).Take(2));

            MainLoop.Run(() => Descendants(activity.CurrentPage).OfType<ListView>().Last().SelectedItem = categories.Pois[1]);
            // The second POI in the list is selected, and its detail must carry ID 206.
            Assert.Equal(206, Shows<AppPoiDetailViewModel>().PoiDetail.ID);
        }

        [Fact]
        public void PoiDetail_ShowsThePoiFromTheServer_WithItsPin_AndOpensItsRelatedRoadmaps()
        {
            // Navigation gets a POI built from its ID alone, so everything the page shows must
            // come from the server.
            MainLoop.Run(() => AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(new POI(202)));
            var detail = Shows<AppPoiDetailViewModel>(vm => vm.MapForm != null);
            MainLoop.Run(() => detail.ToggleCommand.Execute(null));

            List<string> shown = Shown(activity.CurrentPage);
            Assert.Equal(new[] { "Cascata del Larice", "Natura" }, shown.Take(2));
            Assert.Contains(shown, t => t.Contains("Il sentiero passa sotto la cascata."));
            // The last three items are the region label, the region name and the image path.
            Assert.Equal(new[] { "Regione", "Valle del Larice", "/files/images/poi.png" }, shown.TakeLast(3));
            // Single fails unless the page holds exactly one map view.
            var map = (CustomMap)Descendants(activity.CurrentPage).OfType<AppMapView>().Single().Content;
            Assert.Equal(new[] { "Cascata del Larice" }, map.Pins.Select(p => p.Label));

            MainLoop.Run(() => detail.RelatedRoadmapsCommand.Execute(null));
            var roadmaps = Shows<AppRoadmapViewModel>(vm => vm.DataSource != null);
            Assert.Equal(new[] { "Sentiero delle Malghe" }, roadmaps.DataSource.Select(r => r.Name));
            Assert.True(roadmaps.SearchDisabled);
        }

        [Fact]
        public void PoiDetail_Bookmark_AddsThePoiToTheUsersPois()
        {
            Task<bool> login = null;
            MainLoop.Run(() => login = AppSingleton.Instance.Login("walker.test@app.example", "<PASSWORD>"));
            // Waits for both the login and the user's favourites data. Because && short-circuits,
            // Result is read only once the task has completed, so it does not block.
            Assert.True(MainLoop.RunUntil(() => login.IsCompleted && AppSingleton.Instance.MyBestDatas != null, 30000) && login.Result);
            try
            {
                MainLoop.Run(() => AppSingleton.Instance.NavigationService.Navigate<AppPoiDetailPage>(new POI(206)));
                var detail = Shows<AppPoiDetailViewModel>(vm => vm.MapForm != null);
                Assert.False(detail.IsBookmark);

                MainLoop.Run(() => detail.ToggleBookmarkCommand.Execute(null));
                Assert.True(MainLoop.RunUntil(() => detail.IsBookmark, 30000));
                // Exactly one POI after the toggle means the account starts with no saved POIs.
                Assert.Equal(new int?[] { 206 }, AppSingleton.Instance.MyBestDatas.POI.Select(p => p.ID));
            }
            finally
            {
                // Logs out even if an assertion fails, so later tests, which share AppSingleton,
                // start signed out.
                AppSingleton.Instance.Logout();
            }
        }

        [Fact]
        public void NewsDetail_ShowsTitleDateImageAndText()
        {
            // The news item is fetched straight through the client, blocking on Result, and handed
            // to navigation as a page would hand it.
            News news = new NewsOperations(new LorvelordelloSpirito()).GetByRoadMapAsync("it", 101).Result.ResponseData.Single();
            MainLoop.Run(() => AppSingleton.Instance.NavigationService.Navigate<AppNewsDetailPage>(news));
            Shows<AppNewsDetailViewModel>();

            List<string> shown = Shown(activity.CurrentPage);
            // The expected text is built from a UTC instant turned into local time and formatted
            // as day, short month, year, hour and minute, so the test holds in any time zone.
            string date = new DateTime(2025, 6, 14, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("dd MMM yyyy - HH:mm");
            Assert.Equal(new[] { "Festa della transumanza", date, "/files/images/foot.png" }, shown.Take(3));
            // The fourth shown item is the web view HTML, so only a fragment of it is checked.
            Assert.Contains("musica e formaggi lungo il sentiero", shown[3]);
        }

        [Fact]
        public void ProjectCell_OpensItsDocument_WithImagesByType_AndLinks()
        {
            // Index 4 in the menu order is the project entry.
            MainLoop.Run(() => Home.MenuCellTappedCommand.Execute(Home.MenuItems[4]));
            var document = Shows<AppBomDocumentViewModel>();

            Assert.Equal(2979, document.Document.COID);
            List<string> shown = Shown(activity.CurrentPage);
            Assert.Equal("Il progetto", shown[0]);
            Assert.Contains("raccoglie <b>percorsi</b>", shown[1]);
            var list = Descendants(activity.CurrentPage).OfType<ListView>().Single();
            // Each row's cell type follows its item's kind: one icon, two images, then one partner
            // image, in that order.
            Assert.Equal(new[] { typeof(AppDocumentIconView), typeof(AppDocumentImageView), typeof(AppDocumentImageView), typeof(AppPartnerImageView) },
                         list.TemplatedItems.Select(c => c.GetType()));
            Assert.Equal("/files/images/partner.png", Shown(list).Last());
            // The link is the last Button on the page. Its parameter is compared only by its
            // ending, so the server's host and port do not matter.
            var link = Descendants(activity.CurrentPage).OfType<Button>().Last();
            Assert.Equal("Mappa dei percorsi", link.Text);
            Assert.Equal(document.LinkCommand, link.Command);
            Assert.EndsWith("/files/images/region.png", (string)link.CommandParameter);
        }

        [Theory]
        [InlineData(2988, "Informazioni")]
        [InlineData(33, "Privacy")]
        public void InfoButtonAndPrivacyLink_OpenTheirDocuments(int id, string title)
        {
            // The first case reaches its document through the home info button, the second through
            // the privacy link on the registration page.
            if (id == 2988)
                MainLoop.Run(() => Home.InfoCommand.Execute(null));
            else
            {
                MainLoop.Run(() => AppSingleton.Instance.NavigationService.Navigate<AppUserRegistrationPage>());
                var registration = Shows<AppUserRegistrationViewModel>();
                MainLoop.Run(() => registration.PrivacyCommand.Execute(null));
            }

            Assert.Equal(id, Shows<AppBomDocumentViewModel>().Document.COID);
            // The first shown text is the document title.
            Assert.Equal(title, Shown(activity.CurrentPage)[0]);
        }

        [Fact]
        public void Document_TheServerDoesNotHave_ShowsTheErrorAlert()
        {
            MainLoop.Run(() => Home.OpenDocument(1));

            Assert.True(MainLoop.RunUntil(() => Dialog.Top is AlertDialog, 30000));
            var alert = (AlertDialog)Dialog.Top;
            Assert.Equal(new[] { "Errore", "Elemento non trovato" }, new[] { alert.Title, alert.Message });
            // Choosing index 0 answers the alert, and the app must stay on the home page.
            MainLoop.Run(() => alert.Choose(0));
            Assert.IsType<AppHomePage>(activity.CurrentPage);
        }
    }
}
