/*
 * Tests a Xamarin.Forms navigation and UI library on a simulated Android main loop. Most tests
 * call DorviNorActivity.Start, which clears the loop, creates and resumes a fresh activity and
 * runs the loop until idle. During that start, OnCreate builds the root navigation page, the
 * navigation service singleton and a first PageA. Each action then goes through Do, so queued
 * pushes, pops and appearing events finish before the asserts read the stack or the top view
 * model. DorviNorVm counts and records the calls it gets, and PageA to PageD differ only by type,
 * so stacks can be compared as type lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.OS;
using DorviNor;
using DorviNor.Helpers;
using DorviNor.Views;
using TaltaDex;
using TaltaDex.UI;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;

// The main loop, the Forms platform, the app singleton and the loaded strings are static: no two tests may use them at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FormsApp.Tests
{
    /// <summary>
    /// View model that records what the service and pages do to it, so tests can check parameters,
    /// activations and back presses by value.
    /// </summary>
    public class DorviNorVm : SKPageViewModel
    {
        /// <summary>
        /// Holds the last parameter passed to OnParamReceived, whatever its type.
        /// </summary>
        public object Param;
        /// <summary>
        /// Activations counts OnActivate calls and Backs counts NavigateBack calls; neither is ever
        /// reset, so counts include the activation at start.
        /// </summary>
        public int Activations, Backs;
        /// <summary>
        /// Returned by CanClose; true by default so GoBack pops, and set false to check that GoBack
        /// leaves the page in place.
        /// </summary>
        public bool Closable = true;

        /// <summary>
        /// Every parameter is stored; a message parameter is also queued on MessageStack, which the
        /// QueuedMessages test expects to appear as a dialog.
        /// </summary>
        public override void OnParamReceived(object obj)
        {
            Param = obj;
            if (obj is SKPageViewModelMessage)
                MessageStack.Add((SKPageViewModelMessage)obj);
        }

        /// <summary>
        /// The base call runs first, so base activation work still happens (the Translate test
        /// relies on OnActivate raising Translate); the counter is bumped after it.
        /// </summary>
        public override void OnActivate() { base.OnActivate(); Activations++; }
        public override bool CanClose() { return Closable; }
        /// <summary>
        /// Replaces the base without calling it, so a back press only increments Backs and
        /// navigates nowhere; PageBackButtons counts two of them.
        /// </summary>
        public override void NavigateBack() { Backs++; }
    }

    /// <summary>
    /// Each page instance gets its own new view model, so counters never mix between pages; PageB,
    /// PageC and PageD subclass it only to be told apart by type.
    /// </summary>
    public class PageA : SKContentPageBase { public PageA() { BindingContext = new DorviNorVm(); } }
    public class PageB : PageA { }
    public class PageC : PageA { }
    public class PageD : PageA { }
    /// <summary>
    /// Master-detail page whose detail is its own NavigationPage rooted at a new PageA, giving the
    /// side-menu test a second stack to navigate in.
    /// </summary>
    public class MenuPage : MasterDetailPage { public MenuPage() { Master = new ContentPage { Title = "Menu" }; Detail = new NavigationPage(new PageA()); } }

    // The app's side, as MainActivity and App do it: Forms.Init, the singleton with its navigation page, the first page.
    public class DorviNorActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Root navigation page, also used as the application's MainPage; Stack and Top read it.
        /// </summary>
        public SKNavigationPageBase Nav;
        /// <summary>
        /// Navigation service of the singleton built in OnCreate; tests drive every navigation
        /// through it.
        /// </summary>
        public INavigationService Service;

        /// <summary>
        /// Assigning instance in the constructor makes the static singleton point at this object
        /// until the next Start builds another.
        /// </summary>
        class Singleton : GarveVelSingleton
        {
            public Singleton(NavigationPage page) : base(new SKAppSettings(SKAppPlatform.Android), page) { instance = this; }
        }

        /// <summary>
        /// Forms.Init runs before any Forms page is created. Italian strings load before the first
        /// page, and PageA is navigated to before LoadApplication, so the app opens on PageA.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.Init(this, bundle);
            // Loads Italian as the only and default language; tests that switch language repeat
            // this exact call to restore it.
            SKLocalization.initSharedInstance(null, new[] { "it" }, "it", false, true);
            Nav = new SKNavigationPageBase();
            Service = new Singleton(Nav).NavigationService;
            // Duplicates are on by default so repeated pushes of one type stack up; tests about
            // jumping back turn them off.
            Service.AllowDuplicatesInNavigation = true;
            Service.Navigate<PageA>(null);
            LoadApplication(new Application { MainPage = Nav });
        }

        /// <summary>
        /// Creates an Android application context only when none exists and drops work queued by
        /// earlier tests. It then runs create and resume on the loop and drains it, so the returned
        /// activity already shows PageA with its view model activated once.
        /// </summary>
        public static DorviNorActivity Start()
        {
            if (Android.App.Application.Context == null)
                Android.App.Application.Context = new Android.App.Application();
            MainLoop.Clear();
            var activity = new DorviNorActivity();
            MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
            MainLoop.RunUntilIdle();
            return activity;
        }

        /// <summary>
        /// Runs the action on the main loop and drains it, so async navigation and appearing
        /// callbacks have finished when the caller asserts.
        /// </summary>
        public void Do(Action action)
        {
            MainLoop.Run(action);
            MainLoop.RunUntilIdle();
        }

        /// <summary>
        /// Types of the main navigation stack from bottom to top, re-read on each access; modal
        /// pages are not in it.
        /// </summary>
        public IEnumerable<Type> Stack { get { return Nav.Navigation.NavigationStack.Select(p => p.GetType()); } }
        /// <summary>
        /// Casts the current page's binding context, so it throws when the top page is a plain
        /// ContentPage without a DorviNorVm.
        /// </summary>
        public DorviNorVm Top { get { return (DorviNorVm)Nav.CurrentPage.BindingContext; } }
    }

    [Collection("Forms")]
    public class DorviNorNavigationTests
    {
        [Fact]
        public void Navigate_PushesThePage_AndItsViewModelGetsTheParameterAndIsActivated()
        {
            // Expected: PageB is pushed over PageA, its view model gets the parameter, is
            // activated exactly once and is visible.
            var app = DorviNorActivity.Start();
            app.Do(() => app.Service.Navigate<PageB>("route 7"));

            Assert.Equal(new[] { typeof(PageA), typeof(PageB) }, app.Stack);
            Assert.Equal("route 7", app.Top.Param);
            Assert.Equal(1, app.Top.Activations);
            Assert.True(app.Top.IsVisible);
        }

        [Fact]
        public void GoBack_PopsThePage_UnlessItsViewModelCannotClose()
        {
            var app = DorviNorActivity.Start();
            // Captured before any navigation: it is activated once at start and once more when
            // PageB is popped, giving the 2 asserted below.
            var first = (DorviNorVm)app.Nav.RootPage.BindingContext;
            app.Do(() => app.Service.Navigate<PageB>());
            // PageB's view model now refuses to close, so the following GoBack is expected to keep
            // both pages.
            app.Top.Closable = false;
            app.Do(() => app.Service.GoBack());
            Assert.Equal(2, app.Stack.Count());

            app.Top.Closable = true;
            app.Do(() => app.Service.GoBack());
            Assert.Equal(new[] { typeof(PageA) }, app.Stack);
            Assert.Equal(2, first.Activations);
        }

        [Fact]
        public void Navigate_WithoutDuplicates_JumpsBackToThePageInTheStack()
        {
            var app = DorviNorActivity.Start();
            // A plain property, so it is set outside Do.
            app.Service.AllowDuplicatesInNavigation = false;
            // Trace: the stack is A, B, C; navigating to B with duplicates off is expected to pop
            // C and return to the existing B instead of pushing another.
            app.Do(() => { app.Service.Navigate<PageB>(); app.Service.Navigate<PageC>(); });
            app.Do(() => app.Service.Navigate<PageB>());
            Assert.Equal(new[] { typeof(PageA), typeof(PageB) }, app.Stack);

            app.Service.AllowDuplicatesInNavigation = true;
            // With duplicates allowed again, a second B is pushed on the first.
            app.Do(() => app.Service.Navigate<PageB>());
            Assert.Equal(new[] { typeof(PageA), typeof(PageB), typeof(PageB) }, app.Stack);
        }

        [Fact]
        public void RootNavigation_StartsAGroup_AndNavigateToControllerAtIndexMovesWithinIt()
        {
            var app = DorviNorActivity.Start();
            var service = (GarveVelNavigationService)app.Service;
            // The true argument starts a navigation group: PageB and the pages pushed after it
            // share tag 1, while the start page keeps tag 0, giving tags 0, 1, 1, 1 for A, B, C,
            // D.
            app.Do(() => service.Navigate(typeof(PageB), null, true));
            app.Do(() => { service.Navigate<PageC>(); service.Navigate<PageD>(); });
            var pages = app.Nav.Navigation.NavigationStack.Cast<SKContentPageBase>().ToList();
            Assert.Equal(new[] { 0, 1, 1, 1 }, pages.Select(p => p.NavigationTag));
            Assert.True(pages[1].IsRootNavigationPage);
            Assert.False(pages[2].IsRootNavigationPage);

            // Index 2 counts from the bottom of the stack, so C must end on top and D is popped.
            app.Do(() => service.NavigateToControllerAtIndex(2));
            Assert.Equal(new[] { typeof(PageA), typeof(PageB), typeof(PageC) }, app.Stack);

            // A second root page of a type already in a group brings that group back on top.
            service.AllowDuplicatesInNavigation = false;
            // With duplicates off, the expected result after a root D and then a root B is A, D,
            // B, C: B's group, B then C, is moved above D in its own order.
            app.Do(() => service.Navigate(typeof(PageD), null, true));
            app.Do(() => service.Navigate(typeof(PageB), null, true));
            Assert.Equal(new[] { typeof(PageA), typeof(PageD), typeof(PageB), typeof(PageC) }, app.Stack);
        }

        [Fact]
        public void RootNavigation_WithoutDuplicates_StaysWhenTheMatchingPageIsOnTop()
        {
            var app = DorviNorActivity.Start();
            var service = (GarveVelNavigationService)app.Service;
            // Builds A, B as a root, C, a plain ContentPage pushed directly on Nav so the service
            // is bypassed, then another C on top.
            app.Do(() => service.Navigate(typeof(PageB), null, true));
            app.Do(() => service.Navigate<PageC>());
            app.Do(() => app.Nav.PushAsync(new ContentPage()));
            app.Do(() => service.Navigate<PageC>());
            service.AllowDuplicatesInNavigation = false;
            // A C is already on top, so a root navigation to C with duplicates off is expected to
            // leave the stack unchanged.
            app.Do(() => service.Navigate(typeof(PageC), null, true));
            Assert.Equal(new[] { typeof(PageA), typeof(PageB), typeof(PageC), typeof(ContentPage), typeof(PageC) }, app.Stack);
        }

        [Fact]
        public void NavigateModal_ShowsThePageOverTheStack_AndPopModalAsyncClosesIt()
        {
            var app = DorviNorActivity.Start();
            bool told = false;
            // Listens for the OnPopModal message the service is expected to send on a modal pop;
            // it is unsubscribed before the asserts so no later test keeps the handler.
            MessagingCenter.Subscribe<GarveVelNavigationService>(this, "OnPopModal", s => told = true);
            app.Do(() => app.Service.NavigateModal<PageB>("m"));
            // The modal page is on ModalStack, not on NavigationStack, so Stack stays at PageA
            // alone.
            var modal = (PageB)app.Nav.Navigation.ModalStack.Single();
            Assert.True(modal.IsModalPage);
            Assert.Equal("m", ((DorviNorVm)modal.BindingContext).Param);
            Assert.Same(modal, app.CurrentPage);

            bool popped = false;
            app.Do(() => popped = app.Service.PopModalAsync());
            MessagingCenter.Unsubscribe<GarveVelNavigationService>(this, "OnPopModal");
            Assert.True(popped && told);
            Assert.Empty(app.Nav.Navigation.ModalStack);
            Assert.IsType<PageA>(app.CurrentPage);
            // With the modal stack empty, a second pop is expected to return false.
            Assert.False(app.Service.PopModalAsync());
        }

        [Fact]
        public void ClearBackStack_AndPopToRoot_RemovePagesBelowTheTop()
        {
            var app = DorviNorActivity.Start();
            app.Do(() => { app.Service.Navigate<PageB>(); app.Service.Navigate<PageC>(); app.Service.Navigate<PageD>(); });
            // Trace: on A, B, C, D, ClearBackStack(2) removes the two pages under the top, C and
            // B, leaving A, D.
            app.Do(() => app.Service.ClearBackStack(2));
            Assert.Equal(new[] { typeof(PageA), typeof(PageD) }, app.Stack);

            app.Do(() => { app.Service.Navigate<PageB>(); app.Service.Navigate<PageC>(); });
            // From A, D, B, C, PopToRoot is expected to stop at A, D, keeping the page right above
            // the root.
            app.Do(() => app.Service.PopToRoot());
            Assert.Equal(new[] { typeof(PageA), typeof(PageD) }, app.Stack);

            // With no count, every page below the top is removed, including the original root
            // PageA.
            app.Do(() => app.Service.ClearBackStack());
            Assert.Equal(new[] { typeof(PageD) }, app.Stack);
        }

        [Fact]
        public void SideMenuDetailStack_GoesBackToTheMainStack_AndPopsAndClearsWithinItsOwnPages()
        {
            var app = DorviNorActivity.Start();
            var service = (GarveVelNavigationService)app.Service;
            // After pushing MenuPage, the service's current page is expected to be the root of the
            // menu's detail stack, not the MenuPage itself.
            app.Do(() => { service.Navigate(typeof(PageB), null, true); service.Navigate<PageC>(); service.Navigate<MenuPage>(); });
            var detail = (NavigationPage)((MenuPage)app.Nav.CurrentPage).Detail;
            Assert.Same(detail.RootPage, service.CurrentPage);

            // The detail stack holds only its root: back leaves the side menu.
            app.Do(() => service.GoBack());
            Assert.Equal(new[] { typeof(PageA), typeof(PageB), typeof(PageC) }, app.Stack);

            // A new MenuPage brings a new detail stack rooted at a fresh PageA; C and D are then
            // pushed inside that detail, not on the main stack.
            app.Do(() => service.Navigate<MenuPage>());
            detail = (NavigationPage)((MenuPage)app.Nav.CurrentPage).Detail;
            app.Do(() => { service.Navigate<PageC>(); service.Navigate<PageD>(); });
            // As on the main stack, the detail stack A, C, D is expected to pop to A, C.
            app.Do(() => service.PopToRoot());
            Assert.Equal(new[] { typeof(PageA), typeof(PageC) }, detail.Navigation.NavigationStack.Select(p => p.GetType()));
            // With only A and C in the detail, ClearBackStack(2) is expected to leave both.
            app.Do(() => service.ClearBackStack(2));
            Assert.Equal(2, detail.Navigation.NavigationStack.Count);

            // From a side menu's detail, the group found in the main stack comes back on top of it, in its order.
            app.Do(() => service.Navigate<MenuPage>());
            service.AllowDuplicatesInNavigation = false;
            // Trace: the main stack is A, B, C, MenuPage, MenuPage; B's group, B then C, is
            // expected to move above both menus.
            app.Do(() => service.Navigate(typeof(PageB), null, true));
            Assert.Equal(new[] { typeof(PageA), typeof(MenuPage), typeof(MenuPage), typeof(PageB), typeof(PageC) }, app.Stack);
        }
    }

    [Collection("Forms")]
    public class DorviNorPageTests
    {
        [Fact]
        public void NavigationPageBackButton_GoesBackThroughTheNavigationService()
        {
            var app = DorviNorActivity.Start();
            app.Do(() => app.Service.Navigate<PageB>());
            // The activity's back press goes through the service and pops PageB, and the activity
            // does not finish.
            app.Do(() => app.OnBackPressed());
            Assert.Equal(new[] { typeof(PageA) }, app.Stack);
            Assert.False(app.IsFinishing);
        }

        [Fact]
        public void PageBackButtons_GoToTheViewModelOfThePageShown()
        {
            DorviNorActivity.Start();
            // The tabbed page is never pushed; both back presses must report handled and reach the
            // tab's view model, one forwarded by the tabs to the shown child and one sent
            // directly, so Backs is 2.
            var tabs = new SKTabbedPageBase();
            var tab = new PageA();
            tabs.Children.Add(tab);
            Assert.True(tabs.SendBackButtonPressed());
            Assert.True(tab.SendBackButtonPressed());
            Assert.Equal(2, ((DorviNorVm)tab.BindingContext).Backs);
        }

        [Fact]
        public void ContentPageBase_TellsItsViewModelItAppearsAndDisappears()
        {
            var app = DorviNorActivity.Start();
            // Read before navigating: PageA's view model is expected to lose visibility once PageB
            // covers it.
            var first = app.Top;
            Assert.True(first.IsVisible);
            app.Do(() => app.Service.Navigate<PageB>());
            Assert.False(first.IsVisible);
            Assert.True(app.Top.IsVisible);
        }

        [Fact]
        public void QueuedMessages_AreShownThroughTheDialogServiceWhenThePageAppears()
        {
            var app = DorviNorActivity.Start();
            // A warning message passed as the navigation parameter; the expected dialog title and
            // button text come from the loaded Italian strings, the same ones the localization
            // test reads.
            var message = new SKPageViewModelMessage { Level = SKLOGLEVEL.SKLOGLEVEL_WARNING, Message = "Percorso non trovato" };
            app.Do(() => app.Service.Navigate<PageB>(message));

            var dialog = (AlertDialog)Dialog.Showing.Single();
            Assert.Equal("Errore", dialog.Title);
            Assert.Equal("Percorso non trovato", dialog.Message);
            Assert.Equal(new[] { "Chiudi" }, dialog.Choices);
            // Choosing the only button is expected to close the dialog.
            app.Do(() => dialog.Choose("Chiudi"));
            Assert.Empty(Dialog.Showing);

            // A second appearing of the same page shows nothing, so each queued message is shown
            // once.
            app.Do(() => app.Top.OnAppearing());
            Assert.Empty(Dialog.Showing);
        }

        [Fact]
        public void IsBusy_ShowsAndHidesTheProgressHud()
        {
            var app = DorviNorActivity.Start();
            // IsBusy drives the shared progress hud, so the page's own view model is enough to
            // show and hide it.
            app.Do(() => app.Top.IsBusy = true);
            Assert.True(SKProgressHud.SharedInstance.isVisible);
            app.Do(() => app.Top.IsBusy = false);
            Assert.False(SKProgressHud.SharedInstance.isVisible);
        }

        [Fact]
        public void Translate_ReadsTheStrings_AndIsRaisedOnALanguageChange()
        {
            var app = DorviNorActivity.Start();
            var vm = app.Top;
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            // The indexer reads a dotted key from the loaded Italian strings.
            Assert.Equal("Chiudi", vm.Translate["alert.close"]);
            // With the language unchanged since start, no PropertyChanged is expected.
            vm.UpdateTranslations();
            Assert.Empty(raised);

            // A fresh directory per run, named with a GUID, so the English file written below
            // cannot collide with another run.
            string dir = Path.Combine(Path.GetTempPath(), "dorvinor-lang-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "en.json"), "{\"alert\": {\"close\": \"Close\"}}");
            try
            {
                // The path pattern takes the language code in place of {0}, so "en" loads the
                // en.json written above.
                SKLocalization.initSharedInstance(Path.Combine(dir, "{0}.json"), new[] { "en" }, "en", false, false);
                // After the language switch, activation is expected to raise PropertyChanged for
                // Translate once, and the indexer then returns the English value.
                vm.OnActivate();
                Assert.Equal(new[] { "Translate" }, raised);
                Assert.Equal("Close", vm.Translate["alert.close"]);
            }
            finally
            {
                // Restores the Italian strings in finally, since localization is shared static
                // state that later tests read.
                SKLocalization.initSharedInstance(null, new[] { "it" }, "it", false, true);
            }
        }

        [Fact]
        public void FlippableViewModel_MovesAppearingToTheSelectedPage_AndActivatesAll()
        {
            // Runs without an activity. Appearing is expected to make the first child, at position
            // 0, visible, and activation to activate each child once.
            var flip = new SKFlippablePageViewModel();
            var pages = new[] { new DorviNorVm(), new DorviNorVm() };
            flip.FlipItemsSource.AddRange(pages);
            flip.OnAppearing();
            flip.OnActivate();
            Assert.True(pages[0].IsVisible);
            Assert.Equal(new[] { 1, 1 }, pages.Select(p => p.Activations));

            // The command parameter is the index as a string: "1" moves appearing from the first
            // child to the second, and "x", which is not a number, leaves the position at 1.
            flip.FlipSelectedCommand.Execute("1");
            Assert.Equal(1, flip.FlipPosition);
            Assert.False(pages[0].IsVisible);
            Assert.True(pages[1].IsVisible);
            flip.FlipSelectedCommand.Execute("x");
            Assert.Equal(1, flip.FlipPosition);
            // A bare SKFlippableViewModel built with 3 is expected to refuse selecting index 0.
            Assert.False(new SKFlippableViewModel(3).SelectItemAtIndex(0));
        }
    }

    [Collection("Forms")]
    public class DorviNorConverterTests
    {
        /// <summary>
        /// The target type defaults to string and the culture is invariant, so results do not
        /// depend on the test device's culture.
        /// </summary>
        static object Convert(IValueConverter converter, object value, object parameter = null, Type target = null)
        {
            return converter.Convert(value, target ?? typeof(string), parameter, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void Converters_ComputeTheirValues()
        {
            var boolToNumber = new BoolToNumberConverter();
            // Any true value, or a nonzero number such as 2, yields the parameter; false yields
            // zero.
            Assert.Equal("40", Convert(boolToNumber, true, "40"));
            Assert.Equal("40", Convert(boolToNumber, 2, "40"));
            Assert.Equal("0", Convert(boolToNumber, false, "40"));
            // For a GridLength target, false yields a zero-width GridLength and true returns the
            // parameter, 3 star.
            Assert.Equal(new GridLength(0), Convert(boolToNumber, false, new GridLength(3, GridUnitType.Star), typeof(GridLength)));
            Assert.Equal(new GridLength(3, GridUnitType.Star), Convert(boolToNumber, true, new GridLength(3, GridUnitType.Star), typeof(GridLength)));

            Assert.Equal("<p>Monte</p>", ((HtmlWebViewSource)Convert(new HtmlSourceConverter(), "<p>Monte</p>")).Html);
            // A whitespace-only string is expected to give an empty html document rather than
            // blank text.
            Assert.Equal("<html></html>", ((HtmlWebViewSource)HtmlSourceConverter.GetSourceForHtml(" ")).Html);

            var time = new TimeSpanToStringConverter();
            // One hour, two minutes and five seconds gives 02:05, so hours are dropped; a true
            // parameter adds a leading minus, and a negative span is expected to show 00:00.
            Assert.Equal("02:05", Convert(time, new TimeSpan(1, 2, 5)));
            Assert.Equal("-02:05", Convert(time, new TimeSpan(0, 2, 5), true));
            Assert.Equal("00:00", Convert(time, TimeSpan.FromSeconds(-3)));

            // The case letter works in either case, u or U for upper and L or l for lower; a
            // non-string value such as 5 comes back unchanged.
            Assert.Equal("MONTE", Convert(new StringCaseConverter(), "Monte", "u"));
            Assert.Equal("monte", Convert(new StringCaseConverter(), "Monte", "L"));
            Assert.Equal(5, Convert(new StringCaseConverter(), 5, "U"));
            Assert.Equal(true, Convert(new NumericCompareToBoolConverter(), 3, "3"));
            // The same number 3 as a long is expected to compare false, so the result depends on
            // the value's type, not only on its number.
            Assert.Equal(false, Convert(new NumericCompareToBoolConverter(), 3L, "3"));
            Assert.Equal(false, Convert(new InvertedBoolConverter(), true));
        }

        [Fact]
        public void LocalizedStrings_ComeFromTheLoadedLanguage()
        {
            // Reloads Italian because test order is not fixed and another test may have changed
            // the shared language.
            SKLocalization.initSharedInstance(null, new[] { "it" }, "it", false, true);
            // The key is localized first and then upper-cased by the U parameter; a null key gives
            // an empty string.
            Assert.Equal("CHIUDI", Convert(new StringToLocalizedConverter(), "alert.close", "U"));
            Assert.Equal("Errore", Convert(new StringToLocalizedConverter(), "alert.error"));
            Assert.Equal("", Convert(new StringToLocalizedConverter(), null));
            Assert.Equal("Informazione", new TranslateExtension { Key = "alert.info" }.ProvideValue(null));
            // An extension with no Key is expected to provide null.
            Assert.Null(new TranslateExtension().ProvideValue(null));
        }

        [Fact]
        public void FileImages_AreMadeOnlyForFilesThatExist()
        {
            // GetTempFileName creates the file, so it exists; the same name with a suffix does not
            // exist, and the converter is expected to return null for it.
            string file = Path.GetTempFileName();
            var converter = new ImageFromFilesystemConverter();
            Assert.Equal(file, ((FileImageSource)Convert(converter, file)).File);
            Assert.Null(Convert(converter, file + ".missing"));
            Assert.Equal(file, ((FileImageSource)new ImageFilesystemExtension { Source = file }.ProvideValue(null)).File);
        }

        [Fact]
        public void ResourceExtensions_FindTheResourcesEmbeddedInTheApp()
        {
            // The converter takes a slash-separated path and the extension a dotted resource name;
            // both must yield an image whose stream has data.
            var image = (StreamImageSource)Convert(new NameToImageConverter(), "Images/bookmark_on.png");
            using (var stream = image.Stream(CancellationToken.None).Result)
                Assert.True(stream.Length > 0);
            image = (StreamImageSource)new ImageResourceExtension { Source = "Images.bookmark_on.png" }.ProvideValue(null);
            using (var stream = image.Stream(CancellationToken.None).Result)
                Assert.True(stream.Length > 0);

            Assert.Contains("<style", (string)new StringResourceExtension { Source = "Styles.CustomHtmlHeaderDroid.html" }.ProvideValue(null));
            // A resource name not embedded in the app is expected to give null.
            Assert.Null(StringResourceExtension.GetStringFromResource("Styles.Missing.html"));
        }
    }

    [Collection("Forms")]
    public class DorviNorControlTests
    {
        /// <summary>
        /// Builds count items with 1-based Index, keys k1, k2 and so on, and titles T1, T2 and so
        /// on.
        /// </summary>
        static List<GarveVelSegmentItem> Items(int count)
        {
            return Enumerable.Range(1, count).Select(i => new GarveVelSegmentItem { Index = i, Key = "k" + i, Title = "T" + i }).ToList();
        }

        [Fact]
        public void Segment_LaysOutAButtonPerItemUpToTheLimit_AndReportsClicks()
        {
            DorviNorActivity.Start();
            GarveVelSegmentItem clicked = null;
            // Eight items but only five buttons are expected, so the default limit is five. They
            // sit in columns 0 to 4, the first in the accent color as the selected one and the
            // rest gray.
            var segment = new GarveVelSegment { DataSource = Items(8), OnClick = item => clicked = item };
            var buttons = segment.Children.Cast<GarveVelButton>().ToList();
            Assert.Equal(new[] { "T1", "T2", "T3", "T4", "T5" }, buttons.Select(b => b.Text));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, buttons.Select(Grid.GetColumn));
            Assert.Equal(5, segment.ColumnDefinitions.Count);
            Assert.True(segment.IsResized);
            Assert.Equal(Color.Accent, buttons[0].TextColor);
            Assert.Equal(Color.Gray, buttons[1].TextColor);

            // Clicking the third button, in column 2, reports item k3, and actualItemIndex becomes
            // its 1-based Index, 3.
            buttons[2].SendClicked();
            Assert.Equal("k3", clicked.Key);
            Assert.Equal(3, segment.actualItemIndex);

            // Raising the limit to 7 is expected to rebuild the segment with seven buttons.
            segment.MaxItems = 7;
            Assert.Equal(7, segment.Children.Count);
        }

        [Fact]
        public void Paginator_ShowsAWindowOfPagesWithArrows()
        {
            DorviNorActivity.Start();
            var paginator = new GarveVelPaginator { PageNumber = 12 };
            // With 12 pages and the default current index, the window shows pages 1 to 4 and only
            // a next arrow.
            Assert.Equal(new[] { "1", "2", "3", "4", ">" }, paginator.Children.Cast<Button>().Select(b => b.Text));

            GarveVelSegmentItem clicked = null;
            // actualItemIndex is set before PageNumber so the layout built on PageNumber uses it:
            // with page 7 the window is 6, 7, 8 between both arrows, and clicking the next arrow
            // reports page 8.
            paginator = new GarveVelPaginator { actualItemIndex = 7, OnClick = item => clicked = item };
            paginator.PageNumber = 12;
            var buttons = paginator.Children.Cast<Button>().ToList();
            Assert.Equal(new[] { "<", "6", "7", "8", ">" }, buttons.Select(b => b.Text));
            buttons[4].SendClicked();
            Assert.Equal(8, clicked.Index);

            // Three pages fit, so all show and no arrows are added.
            paginator = new GarveVelPaginator { PageNumber = 3 };
            Assert.Equal(new[] { "1", "2", "3" }, paginator.Children.Cast<Button>().Select(b => b.Text));

            // Few pages all show whatever the page; fewer pages than the current one still show.
            paginator = new GarveVelPaginator { actualItemIndex = 3, PageNumber = 5 };
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, paginator.Children.Cast<Button>().Select(b => b.Text));
            paginator = new GarveVelPaginator { actualItemIndex = 7, PageNumber = 12 };
            paginator.PageNumber = 4;
            Assert.Equal(new[] { "1", "2", "3", "4" }, paginator.Children.Cast<Button>().Select(b => b.Text));
        }

        [Fact]
        public void NumericUpDown_KeepsEntryAndStepperInStep()
        {
            DorviNorActivity.Start();
            // The content grid holds the entry as its first child and the stepper as its second.
            var numeric = new SKNumericUpDown();
            int changes = 0;
            numeric.EntryValueChanged += (s, e) => changes++;
            var grid = (Grid)numeric.Content;
            var entry = (GarveVelEntry)grid.Children[0];
            var stepper = (SKStepper)grid.Children[1];

            // Trace: setting 5 moves the stepper to 5; stepping to 6 writes "6" into the entry and
            // the value; non-numeric text leaves both at 6; two EntryValueChanged events are
            // expected by then, and empty text also keeps 6.
            numeric.entryValue = 5;
            Assert.Equal(5, stepper.Value);
            stepper.Value = 6;
            Assert.Equal("6", entry.Text);
            Assert.Equal(6, numeric.entryValue);
            entry.Text = "sei";
            Assert.Equal(6, stepper.Value);
            Assert.Equal(2, changes);
            Assert.Equal(6, numeric.entryValue);
            entry.Text = "";
            Assert.Equal(6, numeric.entryValue);
        }

        [Fact]
        public void SwipeableCell_OpensAndClosesOnAPan()
        {
            var background = new StackLayout { Children = { new Button() } };
            var front = new BoxView();
            var layout = new AbsoluteLayout { Children = { background, front } };
            // SwipeWidth 80 is the distance the front view rests at when the cell is open.
            var cell = new SKSwipeableCell { SwipeWidth = 80, View = layout };
            var pan = (PanGestureRecognizer)layout.GestureRecognizers.Single();

            // A pan of -60 moves the front by the same -60; on completion it snaps fully open to
            // -80 and the background button starts taking input.
            pan.SendPanStarted(layout, 1);
            pan.SendPan(layout, -60, 0, 1);
            Assert.Equal(-60, front.TranslationX);
            pan.SendPanCompleted(layout, 1);
            Assert.True(cell.Opened);
            Assert.Equal(-80, front.TranslationX);
            Assert.False(background.Children[0].InputTransparent);

            // A second pan of +50 is expected to close the cell: the front returns to 0, the
            // background is hidden and its button ignores input again.
            pan.SendPanStarted(layout, 2);
            pan.SendPan(layout, 50, 0, 2);
            pan.SendPanCompleted(layout, 2);
            Assert.False(cell.Opened);
            Assert.Equal(0, front.TranslationX);
            Assert.False(background.IsVisible);
            Assert.True(background.Children[0].InputTransparent);
        }

        [Fact]
        public void ZoomableView_ZoomsOnPinchAndDoubleTap()
        {
            var app = DorviNorActivity.Start();
            var zoom = new SKZoomableView { Content = new BoxView() };
            // Pushed on a page so the view is laid out and its content has a width for the
            // translation check below.
            app.Do(() => app.Nav.PushAsync(new ContentPage { Content = zoom }));
            var content = zoom.Content;
            Assert.True(content.Width > 0);

            var pinch = zoom.GestureRecognizers.OfType<PinchGestureRecognizer>().Single();
            // A 1.5 pinch at the centre scales the view and its content to 1.5 and shifts the
            // content by a quarter of its width: for content 400 wide, TranslationX is -100,
            // compared to 6 decimal places.
            pinch.SendPinchStarted(zoom, new Point(0.5, 0.5));
            pinch.SendPinch(zoom, 1.5, new Point(0.5, 0.5));
            pinch.SendPinchEnded(zoom);
            Assert.Equal(1.5, zoom.Scale);
            Assert.Equal(1.5, content.Scale);
            Assert.Equal(-content.Width / 4, content.TranslationX, 6);

            var doubleTap = zoom.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
            // A double tap on zoomed content resets scale to 1 and translation to 0; a second
            // double tap at scale 1 zooms the content to 2.
            doubleTap.SendTapped(zoom);
            Assert.Equal(1, zoom.Scale);
            Assert.Equal(0, content.TranslationX);
            doubleTap.SendTapped(zoom);
            Assert.Equal(2, content.Scale);
        }

        [Fact]
        public void TappableImage_RunsItsCommandWhileEnabled()
        {
            object got = null;
            int tapped = 0;
            // The command receives CommandParameter as its argument on a tap while the image is
            // enabled.
            var image = new SKTappableImage { Command = new Command(p => got = p), CommandParameter = "poi" };
            image.Tapped += (s, e) => tapped++;
            var tap = (TapGestureRecognizer)image.GestureRecognizers.Single();
            tap.SendTapped(image);
            Assert.Equal("poi", got);

            got = null;
            // Once disabled, a tap runs no command and also raises no Tapped, so the Tapped count
            // stays 1.
            image.IsEnabled = false;
            tap.SendTapped(image);
            Assert.Null(got);
            Assert.Equal(1, tapped);
        }

        [Fact]
        public void WebView_AsksToResizeToItsContentAfterNavigating_AndRetriesOnce()
        {
            var app = DorviNorActivity.Start();
            var web = new GarveVelWebView { ResizesToContent = true };
            int asked = 0;
            // The first resize request is marked failed, since asked is 1, and every later one
            // succeeds.
            web.ResizeToContentRequested += (s, e) => e.Failed = ++asked == 1;
            // On navigating, a view that resizes to its content is expected to drop HeightRequest
            // to 5.
            app.Do(() => web.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "about:blank")));
            Assert.Equal(5, web.HeightRequest);
            // After navigation the request is made, fails once and is retried once, so asked is 2.
            app.Do(() => web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, "about:blank", WebNavigationResult.Success)));
            Assert.Equal(2, asked);
        }

        [Fact]
        public void CameraView_RaisesItsRequests_AndReportsThePhotoResult()
        {
            // Runs without an activity: each call raises only its own request event, in call
            // order.
            var camera = new GarveVelCameraView();
            var requests = new List<string>();
            var results = new List<PhotoResultEventArgs>();
            camera.PreviewStartRequested += (s, e) => requests.Add("start");
            camera.TakePhotoEventHandler += (s, e) => requests.Add("take");
            camera.PreviewStopRequested += (s, e) => requests.Add("stop");
            camera.OnPhotoResult += results.Add;

            camera.StartPreview();
            camera.TakePhoto();
            camera.StopPreview();
            // SetPhotoResult reports a successful result with the bytes and the 4 by 3 size;
            // Cancel then adds a failed result as the second entry.
            camera.SetPhotoResult(new byte[] { 1, 2 }, 4, 3);
            camera.Cancel();
            Assert.Equal(new[] { "start", "take", "stop" }, requests);
            Assert.True(results[0].Success);
            Assert.Equal(new byte[] { 1, 2 }, results[0].Image);
            Assert.Equal(4, results[0].Width);
            Assert.False(results[1].Success);
        }

        [Fact]
        public void EntrySelectAll_RaisesItsRequest()
        {
            var entry = new GarveVelEntry();
            int requests = 0;
            entry.SelectAllRequested += (s, e) => requests++;
            // SelectAll only raises SelectAllRequested, once per call.
            entry.SelectAll();
            Assert.Equal(1, requests);
        }

        [Fact]
        public void LabelLinesDefault_FollowsTheBehaviourSetAtStart()
        {
            // HasNewBehaviour is static and read when a label is built: -1 lines with it set, 1
            // without; the test leaves it false for the tests after it.
            GarveVelLabel.HasNewBehaviour = true;
            Assert.Equal(-1, new GarveVelLabel().Lines);
            GarveVelLabel.HasNewBehaviour = false;
            Assert.Equal(1, new GarveVelLabel().Lines);
        }
    }

    [Collection("Forms")]
    public class DorviNorHelperTests
    {
        /// <summary>
        /// Plain item type with string and int properties for the search tests.
        /// </summary>
        public class Place
        {
            public string Name { get; set; }
            public string Town { get; set; }
            public int Height { get; set; }
        }

        [Fact]
        public void SearchHelper_SelectsItemsWhoseNamedPropertiesContainTheValue()
        {
            var places = new[]
            {
                new Place { Name = "Monte Cucco", Town = "Sigillo" },
                new Place { Name = "Gola del Bottaccione", Town = "Gubbio (Cucco)" },
                new Place { Name = null, Town = "Scheggia" },
            };
            // Matching is a case-insensitive substring search, limited to the named properties;
            // Gubbio's place matches only in Town, so searching Name alone skips it.
            Assert.Equal(new[] { places[0] }, SearchHelper.SelectItems(places, new[] { "Name" }, "cucco"));
            // A null property list searches both text properties, so the Town match on the second
            // place is found too.
            Assert.Equal(new[] { places[0], places[1] }, SearchHelper.SelectItems(places, null, "CUCCO"));
            // The place whose Name is null is still found through Town.
            Assert.Equal(new[] { places[2] }, SearchHelper.SelectItems(places, new[] { "Name", "Town" }, "schegg"));
            // Expected empty: Height is 0 on every place, so it never contains "1".
            Assert.Empty(SearchHelper.SelectItems(places, new[] { "Height" }, "1"));
        }

        [Fact]
        public void DeviceHelperDefer_RunsOnceAfterTheDelay()
        {
            var app = DorviNorActivity.Start();
            var clock = Stopwatch.StartNew();
            var runs = new List<long>();
            // Do drains the loop, including the delayed work, so the action has run exactly once
            // and not before 100 ms by the stopwatch.
            app.Do(() => DeviceHelper.Defer(100, () => runs.Add(clock.ElapsedMilliseconds)));
            Assert.Single(runs);
            Assert.True(runs[0] >= 100);
        }
    }
}
