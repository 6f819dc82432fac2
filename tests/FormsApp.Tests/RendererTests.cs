/*
 * Renderer tests put Forms views on the Android layer and inspect the native controls the platform
 * makes for them. RendererActivity.Show stacks the views on a ContentPage inside an
 * SKNavigationPageBase and runs create and resume through MainLoop. Native then reads each
 * renderer's Control, and Do applies a change to the element and lets the renderers catch up
 * before the test checks again. DroidServicesTests gets IPlatformServices, IBluetoothServices and
 * IAudioService from DependencyService. It reads their effects back from Context.StartedIntents,
 * window flags, Wi-Fi locks and MediaPlayer.Played, and configures camera and Bluetooth through
 * environment variables cleared after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using DorviNor;
using DorviNor.Droid;
using DorviNor.Droid.Renderers;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;
using AView = Android.Views.View;
using Color = Xamarin.Forms.Color;

namespace FormsApp.Tests
{
    // A page shown on the Android stand-in as the app shows its pages: in a navigation page, renderers made by the platform.
    public class RendererActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Public so a test can check which renderer the platform chose for the navigation page.
        /// </summary>
        public SKNavigationPageBase Nav;
        /// <summary>
        /// Set by Show before PerformCreate, because OnCreate wraps it in the navigation page.
        /// </summary>
        Page page;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.Init(this, bundle);
            Nav = new SKNavigationPageBase(page);
            LoadApplication(new Application { MainPage = Nav });
        }

        // The platform is ready before the elements are made, as in the app.
        public static void Init()
        {
            // Creates the context only when none exists, so constructors of several test classes
            // can call Init repeatedly.
            if (Android.App.Application.Context == null)
                Android.App.Application.Context = new Android.App.Application();
            Forms.Init(Android.App.Application.Context, null);
        }

        /// <summary>
        /// Views are stacked in the order given. Calling it with none gives an empty page, which
        /// the service tests use just to have a running activity. It returns only after the loop
        /// has gone idle, so every renderer exists.
        /// </summary>
        public static RendererActivity Show(params Xamarin.Forms.View[] views)
        {
            MainLoop.Clear();
            var layout = new StackLayout();
            foreach (var view in views)
                layout.Children.Add(view);
            var activity = new RendererActivity { page = new ContentPage { Content = layout } };
            MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
            MainLoop.RunUntilIdle(100);
            return activity;
        }

        public static T Native<T>(VisualElement element) where T : AView
        {
            var renderer = Platform.GetRenderer(element);
            // Renderer types differ, so Control is read by reflection. A renderer without a
            // Control property makes GetProperty return null and the call throw; a control of
            // another type fails the cast.
            return (T)renderer.GetType().GetProperty("Control").GetValue(renderer);
        }

        public static void Do(Action action)
        {
            // Property changes reach the native control through queued work, so the loop is run
            // until idle, with the same bound Show uses.
            MainLoop.Run(action);
            MainLoop.RunUntilIdle(100);
        }
    }

    /// <summary>
    /// Returning true consumes each event, so nothing behind the row also handles it, and the
    /// counts show exactly what reached the row.
    /// </summary>
    class TouchCounter : Java.Lang.Object, AView.IOnTouchListener
    {
        public int Downs, Moves;

        public bool OnTouch(AView v, MotionEvent e)
        {
            Downs += e.Action == MotionEventActions.Down ? 1 : 0;
            Moves += e.Action == MotionEventActions.Move ? 1 : 0;
            return true;
        }
    }

    [Collection("Forms")]
    public class RendererTests
    {
        public RendererTests() { RendererActivity.Init(); }

        /// <summary>
        /// Single-pointer event at x 10 and the given y, with down and event times both zero.
        /// </summary>
        static MotionEvent Touch(MotionEventActions action, float y) { return MotionEvent.Obtain(0, 0, action, 10, y, 0); }

        [Fact]
        public void Labels_SetMaxLinesAndLineSpacingInBothBehaviours_AndShowHtmlWithoutImagesAndLinks()
        {
            try
            {
                // HasNewBehaviour is static and shared by all labels, so the finally block puts it
                // back to false for other tests.
                GarveVelLabel.HasNewBehaviour = false;
                var old = new GarveVelLabel { LineHeight = 4 };
                var fixedHeight = new GarveVelLabelWithLineHeight { Lines = 3, LineHeight = 6 };
                RendererActivity.Show(old, fixedHeight);
                Assert.Equal(new[] { 1, 4, 1 }, new[] { RendererActivity.Native<TextView>(old).MaxLines, (int)RendererActivity.Native<TextView>(old).LineSpacingExtra, (int)RendererActivity.Native<TextView>(old).LineSpacingMultiplier });
                var withHeight = RendererActivity.Native<TextView>(fixedHeight);
                Assert.Equal((3, 6f, 1f), (withHeight.MaxLines, withHeight.LineSpacingExtra, withHeight.LineSpacingMultiplier));

                GarveVelLabel.HasNewBehaviour = true;
                var label = new GarveVelLabel { Lines = 2, LineHeight = 1.5 };
                var html = new GarveVelLabel { IsHtml = true };
                var given = new GarveVelLabel { IsHtml = true, Text = "<p>Hello <b>you</b>" };
                RendererActivity.Show(label, html, given);
                Assert.Equal("Hello you", RendererActivity.Native<TextView>(given).Text);
                var native = RendererActivity.Native<TextView>(label);
                // In the new behaviour, LineHeight 1.5 becomes the multiplier and the extra
                // spacing stays 0.
                Assert.Equal((2, 0f, 1.5f), (native.MaxLines, native.LineSpacingExtra, native.LineSpacingMultiplier));
                // An HTML label with no Lines set has no line cap.
                Assert.Equal(int.MaxValue, RendererActivity.Native<TextView>(html).MaxLines);

                // Tags are stripped and &nbsp; becomes U+00A0. The image, the space after it and
                // the link with its text "mappa" leave nothing behind.
                RendererActivity.Do(() => html.Text = "<p>Via <b>Roma</b>&nbsp;3<img src=\"a.png\"/> <a href=\"http://x\">mappa</a></p>");
                Assert.Equal("Via Roma\u00a03", RendererActivity.Native<TextView>(html).Text);
            }
            finally
            {
                GarveVelLabel.HasNewBehaviour = false;
            }
        }

        [Fact]
        public void EntryAndEditor_AreBorderlessAndPadded_AndSelectAllFocusesAndSelectsTheText()
        {
            var entry = new GarveVelEntry { Text = "Trento", NoBorders = false };
            var borderless = new GarveVelEntry();
            var editor = new GarveVelEditor();
            var password = new GarveVelEntry { IsPassword = true };
            var number = new GarveVelEntry { Keyboard = Keyboard.Numeric };
            RendererActivity.Show(entry, borderless, editor, password, number);

            var edit = RendererActivity.Native<EditText>(entry);
            // With NoBorders set to false the entry still gets a transparent ColorDrawable,
            // whereas the default entry ends up with no background at all.
            Assert.Equal(Android.Graphics.Color.Transparent.ToArgb(), ((ColorDrawable)edit.Background).Color.ToArgb());
            Assert.Equal((10, 2, 10, 0), (edit.PaddingLeft, edit.PaddingTop, edit.PaddingRight, edit.PaddingBottom));
            Assert.Equal(GravityFlags.CenterVertical, edit.Gravity);
            // Suggestions are off for every keyboard: password adds TextVariationPassword and
            // Numeric switches the class to ClassNumber.
            Assert.Equal(Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagNoSuggestions, edit.InputType);
            Assert.Equal(Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.TextFlagNoSuggestions, RendererActivity.Native<EditText>(password).InputType);
            Assert.Equal(Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.TextFlagNoSuggestions, RendererActivity.Native<EditText>(number).InputType);
            Assert.Null(RendererActivity.Native<EditText>(borderless).Background);
            Assert.Equal(Android.Graphics.Color.Transparent.ToArgb(), ((ColorDrawable)RendererActivity.Native<EditText>(editor).Background).Color.ToArgb());

            RendererActivity.Do(() => entry.SelectAll());
            Assert.True(edit.IsFocused);
            // 0 to 6 covers all of "Trento".
            Assert.Equal((0, 6), (edit.SelectionStart, edit.SelectionEnd));
        }

        [Fact]
        public void Buttons_GarveVelButtonHasItsPaddingNoCapitalsAndItsFontSize_OtherButtonsTheGenericRenderer()
        {
            var button = new GarveVelButton { Text = "Vai", FontSize = 20, PaddingLeft = 7, PaddingTop = 3 };
            var plain = new Xamarin.Forms.Button { Text = "Ok" };
            int clicks = 0;
            plain.Clicked += (sender, e) => clicks++;
            RendererActivity.Show(button, plain);

            var native = RendererActivity.Native<Android.Widget.Button>(button);
            Assert.False(native.AllCaps);
            // The element's left and top padding pass through unchanged; right and bottom stay 0.
            Assert.Equal((7, 3, 0, 0), (native.PaddingLeft, native.PaddingTop, native.PaddingRight, native.PaddingBottom));
            // FontSize 20 shows as 60 px, a factor of three; changing it to 10 updates the same
            // native button to 30.
            Assert.Equal(60f, native.TextSize);
            RendererActivity.Do(() => button.FontSize = 10);
            Assert.Equal(30f, native.TextSize);

            // Plain Forms buttons get GenericButtonRenderer, which keeps AllCaps and still raises
            // Clicked from a native click.
            Assert.IsType<GenericButtonRenderer>(Platform.GetRenderer(plain));
            var generic = RendererActivity.Native<Android.Widget.Button>(plain);
            Assert.True(generic.AllCaps);
            RendererActivity.Do(() => generic.PerformClick());
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void Pickers_CallOnClickOpensTheNativePicker_AndTheChoiceReachesTheElement()
        {
            var picker = new GarveVelPicker { TextSize = 18, ItemsSource = new[] { "Piedi", "Bici" } };
            var date = new GarveVelDatePicker { Date = new DateTime(2024, 5, 10) };
            RendererActivity.Show(picker, date);

            var edit = RendererActivity.Native<EditText>(picker);
            Assert.Equal(GravityFlags.Center, edit.Gravity);
            Assert.Equal(Android.Graphics.Color.Transparent.ToArgb(), edit.Background.ColorFilter.Value.ToArgb());
            // TextSize 18 shows as 54, the same factor of three as the button.
            Assert.Equal(54f, edit.TextSize);

            // callOnClick opens the choice list as the top dialog; choosing index 1 picks "Bici",
            // and the element's SelectedItem follows.
            RendererActivity.Do(() => picker.callOnClick());
            var list = (AlertDialog)Dialog.Top;
            Assert.Equal(new[] { "Piedi", "Bici" }, list.Choices);
            RendererActivity.Do(() => list.Choose(1));
            Assert.Equal("Bici", picker.SelectedItem);

            RendererActivity.Do(() => date.callOnClick());
            var dialog = (DatePickerDialog)Dialog.Top;
            Assert.Equal(new DateTime(2024, 5, 10), dialog.Date);
            // Android counts months from zero, so UpdateDate(2024, 6, 1) is the first of July; the
            // element gets it only after OK.
            RendererActivity.Do(() => { dialog.UpdateDate(2024, 6, 1); dialog.Choose("OK"); });
            Assert.Equal(new DateTime(2024, 7, 1), date.Date);
        }

        [Fact]
        public void ProgressSliderScrollAndIndicator_ChangeTheirNativeControls()
        {
            var bar = new GarveVelProgressBar { BarColor = Color.Red };
            var slider = new GarveVelSlider { Maximum = 50 };
            var scroll = new GarveVelScrollView { Content = new Xamarin.Forms.Label { Text = "Testo" } };
            var busy = new SKActivityIndicator { IsRunning = true };
            int downs = 0, ups = 0;
            slider.TouchDown += (sender, e) => downs++;
            slider.TouchUp += (sender, e) => ups++;
            var activity = RendererActivity.Show(bar, slider, scroll, busy);

            var drawable = RendererActivity.Native<Android.Widget.ProgressBar>(bar).ProgressDrawable;
            // BarColor tints the progress drawable with SrcIn; changing it to Green updates the
            // filter on the same drawable.
            Assert.Equal((Color.Red.ToAndroid().ToArgb(), PorterDuff.Mode.SrcIn), (drawable.ColorFilter.Value.ToArgb(), drawable.ColorFilterMode));
            RendererActivity.Do(() => bar.BarColor = Color.Green);
            Assert.Equal(Color.Green.ToAndroid().ToArgb(), drawable.ColorFilter.Value.ToArgb());

            // Laid out again before the touch: still one event per touch.
            RendererActivity.Do(() => slider.HeightRequest = 60);
            // A single touch at 400 gives exactly one TouchDown, one TouchUp and a value of 20
            // within the 0 to 50 range.
            RendererActivity.Do(() => RendererActivity.Native<SeekBar>(slider).TouchTo(400));
            Assert.Equal((1, 1, 20.0), (downs, ups, slider.Value));

            var scrollView = (AView)Platform.GetRenderer(scroll);
            // Both scroll bars are hidden on the scroll view.
            Assert.False(scrollView.VerticalScrollBarEnabled || scrollView.HorizontalScrollBarEnabled);
            var spinner = RendererActivity.Native<Android.Widget.ProgressBar>(busy);
            // The activity indicator's spinner is drawn at half size.
            Assert.Equal((0.5f, 0.5f), (spinner.ScaleX, spinner.ScaleY));
            // The navigation page built in OnCreate is drawn by SKNavigationPageBase's own
            // renderer.
            Assert.IsType<SKNavigationPageRenderer>(Platform.GetRenderer(activity.Nav));
        }

        [Fact]
        public void WebView_SetsCookiesOpacityScrollAndSettings_AndResizesToItsContent()
        {
            var cookies = new CookieContainer();
            cookies.Add(new Cookie("session", "abc", "/", "127.0.0.1"));
            var web = new GarveVelWebView { Opaque = false, CanScroll = false, Cookies = cookies, Source = "http://127.0.0.1:1/route" };
            // Forty copies of a 17-character phrase joined by single spaces give 40 × 17 + 39 =
            // 719 characters.
            var sized = new GarveVelWebView { Source = new HtmlWebViewSource { Html = "<p>" + string.Join(" ", Enumerable.Repeat("Sentiero del lago", 40)) + "</p>" } };
            sized.ResizesToContent = true;
            RendererActivity.Show(web, sized);

            var native = RendererActivity.Native<Android.Webkit.WebView>(web);
            Assert.Equal("session=abc", Android.Webkit.CookieManager.Instance.GetCookie("http://127.0.0.1/other"));
            // With Opaque false the background is transparent (0); after Opaque becomes true it is
            // -1, opaque white.
            Assert.Equal(0, ((ColorDrawable)native.Background).Color.ToArgb());
            Assert.False(native.VerticalScrollBarEnabled);
            // Scale 100, no universal access from file URLs, DOM storage and built-in zoom on,
            // with the zoom buttons hidden.
            Assert.Equal((100, false, true, true, false), (native.Scale, native.Settings.AllowUniversalAccessFromFileURLs, native.Settings.DomStorageEnabled, native.Settings.BuiltInZoomControls, native.Settings.DisplayZoomControls));
            RendererActivity.Do(() => { web.Opaque = true; web.CanScroll = true; });
            Assert.Equal(-1, ((ColorDrawable)native.Background).Color.ToArgb());
            Assert.True(native.VerticalScrollBarEnabled);

            // At the renderer's scale of 100 a CSS pixel is a physical one: the page's 719 characters of 16-px type across the
            // view's 1080 px make 6 lines of 21 px, 126 px, which the view takes as 42 dp.
            Assert.Equal((1080, 126), (RendererActivity.Native<Android.Webkit.WebView>(sized).Width, RendererActivity.Native<Android.Webkit.WebView>(sized).ContentHeight));
            Assert.Equal(42, sized.HeightRequest);
        }

        [Fact]
        public void ListView_PlacesItsScrollBarAndClearsItsSelector_AndSwipeableCellsGetTheTouchesOfADrag()
        {
            // Inverted puts the vertical scroll bar on the left, and None turns it off. The
            // default transparent selector is a StateListDrawable with one transparent state;
            // HasTransparentCellSelector false leaves the platform's own selector.
            var list = new GarveVelListView { ScrollPosition = SKListViewScrollPosition.Inverted, ItemsSource = new[] { "a", "b" } };
            list.ItemTemplate = new DataTemplate(() => new SKSwipeableCell { View = new AbsoluteLayout { Children = { new BoxView(), new Xamarin.Forms.Label() } } });
            var plain = new GarveVelListView { ScrollPosition = SKListViewScrollPosition.None, HasTransparentCellSelector = false, ItemsSource = new[] { "c" } };
            plain.ItemTemplate = new DataTemplate(() => new GarveVelViewCell { View = new Xamarin.Forms.Label() });
            RendererActivity.Show(list, plain);

            var native = RendererActivity.Native<SKAndroidFormsListView>(list);
            Assert.True(native.VerticalScrollBarEnabled);
            Assert.Equal(ScrollbarPosition.Left, native.VerticalScrollbarPosition);
            var state = ((StateListDrawable)native.Selector).States.Single();
            Assert.Equal(0, ((ColorDrawable)state.Value).Color.ToArgb());
            var other = RendererActivity.Native<SKAndroidFormsListView>(plain);
            Assert.False(other.VerticalScrollBarEnabled);
            Assert.IsNotType<StateListDrawable>(other.Selector);

            // Each list gets a 90 px drag from y 10 to y 100 on its first row. Both rows receive
            // the down, but only the swipeable cell's row also receives the move.
            foreach (var view in new[] { native, other })
            {
                var row = new TouchCounter();
                view.GetChildAt(0).SetOnTouchListener(row);
                view.DispatchTouchEvent(Touch(MotionEventActions.Down, 10));
                view.DispatchTouchEvent(Touch(MotionEventActions.Move, 100));
                Assert.Equal((1, view == native ? 1 : 0), (row.Downs, row.Moves));
            }
        }

        // The picture the back camera sees: its left half red, its right half blue.
        static string CameraPicture()
        {
            // Each call writes its own 400 × 300 landscape file, red in the left 200 columns.
            // ANDROID_CAMERA_IMAGE points the camera at it, and the caller must clear the variable
            // and delete the file.
            string picture = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "camera-" + Guid.NewGuid() + ".png");
            using (var bitmap = new SKBitmap(400, 300))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Blue);
                canvas.DrawRect(0, 0, 200, 300, new SKPaint { Color = SKColors.Red });
                using (var file = File.Create(picture))
                    bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            Environment.SetEnvironmentVariable("ANDROID_CAMERA_IMAGE", picture);
            return picture;
        }

        [Fact]
        public void CameraView_PreviewsTheCameraPicture_TakesAJpegOfTheView_BackCancels_AndTheShutterDraws()
        {
            string picture = CameraPicture();
            var camera = new GarveVelCameraView { HeightRequest = 360 };
            try
            {
                PhotoResultEventArgs result = null;
                camera.OnPhotoResult += r => result = r;
                RendererActivity.Show(camera);
                // The renderer's first child is a layout holding the preview TextureView at index
                // 0 and the shutter button at index 1.
                var renderer = (ViewGroup)Platform.GetRenderer(camera);
                var layout = (ViewGroup)renderer.GetChildAt(0);

                // The sensor's landscape picture turned upright: its left half on top.
                var preview = ((TextureView)layout.GetChildAt(0)).Bitmap;
                // The preview is scaled to the whole view, not kept at the picture's 400 × 300.
                Assert.Equal((renderer.Width, renderer.Height), (preview.Width, preview.Height));
                // Sampled in the middle column, an eighth of the height from the top and from the
                // bottom, well inside each half: opaque red above, opaque blue below.
                Assert.Equal(unchecked((int)0xFFFF0000), preview.GetPixel(preview.Width / 2, preview.Height / 8));
                Assert.Equal(unchecked((int)0xFF0000FF), preview.GetPixel(preview.Width / 2, preview.Height * 7 / 8));

                MainLoop.Run(() => camera.TakePhoto());
                // TakePhoto reports through OnPhotoResult later, so the loop runs until the
                // handler has stored a result.
                Assert.True(MainLoop.RunUntil(() => result != null));
                var photo = BitmapFactory.DecodeStream(new MemoryStream(result.Image), null, null);
                // The JPEG has the view's size, and the reported Width and Height match it.
                Assert.Equal((renderer.Width, renderer.Height), (photo.Width, photo.Height));
                Assert.Equal((renderer.Width, renderer.Height), (result.Width, result.Height));

                result = null;
                // result was reset just before, so the Success check sees the Back key's own
                // result. It is raised while the key is dispatched, with no loop run in between.
                renderer.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                Assert.False(result.Success);

                var shutter = (PaintCodeButton)layout.GetChildAt(1);
                Assert.Equal((120, 120), (shutter.Width, shutter.Height));
                var drawn = Bitmap.CreateBitmap(120, 120, Bitmap.Config.Argb8888);
                shutter.Draw(new Canvas(drawn));
                // -1 is opaque white at the centre and 0 is transparent at the corner. One of the
                // first three rows of the middle column is mostly opaque with little blue, which
                // marks the button's outline at its top edge.
                Assert.Equal(-1, drawn.GetPixel(60, 60));
                Assert.Equal(0, drawn.GetPixel(2, 2));
                Assert.Contains(Enumerable.Range(0, 3), y => (drawn.GetPixel(60, y) & 0xFF) < 0x80 && (drawn.GetPixel(60, y) >> 24 & 0xFF) > 0x80);

                // Placed away from its parent's corner, it draws in its own bounds all the same.
                shutter.Layout(300, 500, 420, 620);
                drawn = Bitmap.CreateBitmap(120, 120, Bitmap.Config.Argb8888);
                shutter.Draw(new Canvas(drawn));
                // The same centre and corner pixels come out after the move.
                Assert.Equal((-1, 0), (drawn.GetPixel(60, 60), drawn.GetPixel(2, 2)));
            }
            finally
            {
                // Runs even when an assertion fails, so the camera is released, the variable
                // cleared and the picture deleted before the next test.
                MainLoop.Run(() => camera.StopPreview());
                Environment.SetEnvironmentVariable("ANDROID_CAMERA_IMAGE", null);
                File.Delete(picture);
            }
        }

        [Fact]
        public void CameraView_OnAPhoneWithoutACamera_ShowsNoPreview()
        {
            var camera = new GarveVelCameraView { HeightRequest = 250 };
            RendererActivity.Show(camera);
            RendererActivity.Do(() => camera.StartPreview());
            var live = (TextureView)((ViewGroup)((ViewGroup)Platform.GetRenderer(camera)).GetChildAt(0)).GetChildAt(0);
            // With no ANDROID_CAMERA_IMAGE set, the centre of the preview stays 0, fully
            // transparent.
            Assert.Equal(0, live.Bitmap.GetPixel(live.Width / 2, live.Height / 2));
        }

        [Fact]
        public void CameraView_StartsAgainOnTheOpenCameraOrANewSurface_AndReportsThePhotoItTook()
        {
            string picture = CameraPicture();
            var camera = new GarveVelCameraView { HeightRequest = 250 };
            try
            {
                PhotoResultEventArgs result = null;
                camera.OnPhotoResult += r => result = r;
                RendererActivity.Show(camera);
                var renderer = (ViewGroup)Platform.GetRenderer(camera);
                var layout = (ViewGroup)renderer.GetChildAt(0);
                var live = (TextureView)layout.GetChildAt(0);

                // StartPreview on a preview already running since Show, after which a photo can
                // still be taken.
                RendererActivity.Do(() => camera.StartPreview());
                MainLoop.Run(() => camera.TakePhoto());
                Assert.True(MainLoop.RunUntil(() => result != null));
                var photo = BitmapFactory.DecodeStream(new MemoryStream(result.Image), null, null);
                // The reported size is the size of the JPEG actually produced.
                Assert.Equal((photo.Width, photo.Height), (result.Width, result.Height));

                // The view leaves the screen and its surface goes; a start asked for meanwhile shows on the next surface.
                RendererActivity.Do(() => layout.RemoveView(live));
                RendererActivity.Do(() => camera.StartPreview());
                // Adding the view back and laying it out creates the new surface; red at the top
                // shows that the start asked for while detached took effect there.
                RendererActivity.Do(() => { layout.AddView(live); live.Layout(0, 0, renderer.Width, renderer.Height); });
                Assert.Equal(unchecked((int)0xFFFF0000), live.Bitmap.GetPixel(live.Width / 2, live.Height / 8));
            }
            finally
            {
                MainLoop.Run(() => camera.StopPreview());
                Environment.SetEnvironmentVariable("ANDROID_CAMERA_IMAGE", null);
                File.Delete(picture);
            }
        }
    }
}

namespace FormsApp.Tests
{
    using System.Collections.Generic;
    using Android.Content;
    using Mvvm;
    using TaltaDex.TaltaDex.dependencyServices;

    /// <summary>
    /// Each test gets its own folder, made in the constructor and deleted with its contents in
    /// Dispose, which also clears the two Bluetooth variables.
    /// </summary>
    [Collection("Forms")]
    public class DroidServicesTests : IDisposable
    {
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "droid-services-" + Guid.NewGuid().ToString("N"));

        public DroidServicesTests()
        {
            Directory.CreateDirectory(folder);
            RendererActivity.Init();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", null);
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH_PAIRED", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a single-colour image of the given size and format at quality 95 into the test's
        /// folder and returns its path.
        /// </summary>
        string Image(string name, int width, int height, SKColor color, SKEncodedImageFormat format)
        {
            string path = System.IO.Path.Combine(folder, name);
            using (var bitmap = new SKBitmap(width, height))
            using (var file = File.Create(path))
            {
                bitmap.Erase(color);
                bitmap.Encode(file, format, 95);
            }
            return path;
        }

        /// <summary>
        /// The last started intent is a chooser; the intent the service built is carried in its
        /// ExtraIntent extra. It fails if no intent was started.
        /// </summary>
        static Intent Shared() { return (Intent)Context.StartedIntents.Last().Extras[Intent.ExtraIntent]; }

        [Fact]
        public void PlatformServices_HandTheHostIntentsBuiltFromTheInput_KeepTheScreenAndWiFiAwake()
        {
            var activity = RendererActivity.Show();
            var services = DependencyService.Get<IPlatformServices>();
            string file = Image("percorso.jpg", 10, 10, SKColors.Green, SKEncodedImageFormat.Jpeg);

            Assert.True(services.SendMail("a@x.it,b@x.it", "c@x.it", null, "Percorso", "<b>Ciao</b>", true, new[] { file }, null));
            var mail = Shared();
            Assert.Equal((Intent.ActionChooser, Intent.ActionSendMultiple, "text/html"), (Context.StartedIntents.Last().Action, mail.Action, mail.Type));
            Assert.Equal(new[] { "a@x.it", "b@x.it" }, (string[])mail.Extras[Intent.ExtraEmail]);
            Assert.Equal(new[] { "c@x.it" }, (string[])mail.Extras[Intent.ExtraCc]);
            Assert.False(mail.Extras.ContainsKey(Intent.ExtraBcc));
            Assert.Equal(("Percorso", "<b>Ciao</b>"), ((string)mail.Extras[Intent.ExtraSubject], (string)mail.Extras[Intent.ExtraText]));
            string uri = ((IList<Android.OS.IParcelable>)mail.Extras[Intent.ExtraStream]).Single().ToString();
            Assert.StartsWith("content://", uri);
            Assert.EndsWith("/percorso.jpg", uri);

            services.ShareFile(file, "image/jpeg");
            // Sharing the same file yields the same content URI as the mail attachment.
            Assert.Equal((Intent.ActionSendMultiple, "image/jpeg", uri), (Shared().Action, Shared().Type, ((IList<Android.OS.IParcelable>)Shared().Extras[Intent.ExtraStream]).Single().ToString()));
            services.OpenFile(file, "image/jpeg");
            // Opening hands the URI over as data and grants read permission on it.
            Assert.Equal((Intent.ActionView, uri, ActivityFlags.GrantReadUriPermission), (Shared().Action, Shared().Data.ToString(), Shared().Flags));
            services.ShareUrl("http://127.0.0.1/route/7");
            Assert.Equal((Intent.ActionSend, "text/plain", "http://127.0.0.1/route/7"), (Shared().Action, Shared().Type, (string)Shared().Extras[Intent.ExtraText]));

            // KeepScreenOn is set on and cleared from the activity's window.
            services.StayAwake(true);
            Assert.True(activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));
            services.StayAwake(false);
            Assert.False(activity.Window.Flags.HasFlag(WindowManagerFlags.KeepScreenOn));

            Assert.True(services.KeepWiFiAwake(true));
            var wifiLock = Android.Net.Wifi.WifiManager.Locks.Single();
            Assert.True(wifiLock.IsHeld);
            // Two calls with true and one with false leave the single lock released, and each call
            // reports true.
            Assert.True(services.KeepWiFiAwake(true) && services.KeepWiFiAwake(false));
            Assert.False(wifiLock.IsHeld);
        }

        [Fact]
        public void PlatformServices_WatermarkAndFrameWriteRealImages_ReadImageSizes_AndDoNotDoTheThreeOthers()
        {
            RendererActivity.Show();
            var services = DependencyService.Get<IPlatformServices>();
            string photo = Image("foto.jpg", 2000, 1000, SKColors.Blue, SKEncodedImageFormat.Jpeg);
            string mark = Image("logo.png", 100, 50, SKColors.White, SKEncodedImageFormat.Png);
            string frame = Image("cornice.png", 10, 10, SKColors.Red, SKEncodedImageFormat.Png);
            string output = System.IO.Path.Combine(folder, "out.jpg");

            Assert.Equal(new System.Drawing.Size(2000, 1000), services.GetImageSize(photo));

            Assert.True(services.WatermarkImage(photo, mark, output));
            using (var marked = SKBitmap.Decode(output))
            {
                // Here the 2000 × 1000 photo comes out at 1024 × 512, keeping its 2:1 shape.
                Assert.Equal((1024, 512), (marked.Width, marked.Height));
                var tile = marked.GetPixel(10, 10);
                // Near the corner the white mark lifts the red a little over the blue photo, while
                // blue stays high.
                Assert.InRange(tile.Red, 30, 80);
                Assert.True(tile.Blue > 200);
            }

            Assert.True(services.FrameImage(photo, frame, output, ImageFramingOptions.TopLeft));
            using (var framed = SKBitmap.Decode(output))
            {
                Assert.Equal((1024, 512), (framed.Width, framed.Height));
                // With TopLeft the red frame covers (100, 100), while the blue photo still shows
                // at (900, 400).
                Assert.True(framed.GetPixel(100, 100).Red > 200 && framed.GetPixel(900, 400).Blue > 200);
            }

            // The output is deleted first, so the final File.Exists check shows that none of the
            // three calls wrote anything.
            File.Delete(output);
            Assert.False(services.SaveImageAsJpeg(photo, output, 0.8f));
            Assert.False(services.CreateImageThumb(photo, output, new System.Drawing.Size(100, 100)));
            Assert.False(services.AutorotateImageAtPath(photo));
            Assert.False(File.Exists(output));
        }

        [Fact]
        public void BluetoothAndAudio_ServeTheStandInAdapterAndPlayAnAsset()
        {
            // One paired device, given as address and name separated by "|".
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH_PAIRED", "00:11:22:33:44:55|Bici GPS");
            // MainActivity is created so the services have an activity to send the enable request
            // to.
            var activity = new FormsApp.Droid.MainActivity();
            MainLoop.Clear();
            MainLoop.Run(() => activity.PerformCreate(null));
            var bluetooth = DependencyService.Get<IBluetoothServices>();

            Assert.Equal(new[] { "00:11:22:33:44:55 Bici GPS" }, bluetooth.GetPairedDevices().Select(d => d.Address + " " + d.Name));
            Assert.Equal("Bici GPS", bluetooth.GetDeviceByAddress("00:11:22:33:44:55").Name);
            // With the adapter on, the request completes with true at once.
            Assert.True(bluetooth.EnableBluetooth().Result);
            // Off: the request to turn it on goes to the activity, and its answer (none here) completes the task.
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "off");
            var off = bluetooth.EnableBluetooth();
            Assert.True(MainLoop.RunUntil(() => off.IsCompleted));
            Assert.False(off.Result);

            // PackagePath is static, so it is saved here and restored in the finally block.
            string package = Android.Content.Res.AssetManager.PackagePath;
            try
            {
                Android.Content.Res.AssetManager.PackagePath = folder;
                Directory.CreateDirectory(System.IO.Path.Combine(folder, "assets", "sounds"));
                File.WriteAllBytes(System.IO.Path.Combine(folder, "assets", "sounds", "beep.wav"), new byte[44]);
                MainLoop.Run(() => DependencyService.Get<IAudioService>().PlayAudioFile("sounds/beep.wav"));
                // Playback is queued, so the loop runs until MediaPlayer.Played lists a path
                // ending in the asset's name.
                Assert.True(MainLoop.RunUntil(() => Android.Media.MediaPlayer.Played.LastOrDefault()?.EndsWith("sounds/beep.wav") == true));
            }
            finally
            {
                Android.Content.Res.AssetManager.PackagePath = package;
            }
        }
    }
}
