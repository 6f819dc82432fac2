/*
 * Runs SymeNia's Android helpers the way calling code uses them: adapters for list, grid and
 * sectioned list fed by one delegate, the value picker, web view clients, buttons, circles and
 * fonts. It also covers the colour, size, resource and bitmap helpers, the location manager,
 * localization, activities, Bluetooth and the mail, share and open services. Each test starts with
 * a new temp folder as base path and data folder, a new Application as the global context and an
 * emptied main loop. Tests steer the device through environment variables and static settings,
 * which Dispose clears or restores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using SkiaSharp;
using SymeNia;
using SymeNia.SymeNia;
using SymeNia.SymeNia.dependencyServices;
using TaltaDex;
using TaltaDex.Helpers;
using TaltaDex.UI;
using Xunit;
using Color = Android.Graphics.Color;
using ListView = Android.Widget.ListView;
using View = Android.Views.View;
using WebView = Android.Webkit.WebView;

namespace FormsApp.Tests
{
    /// <summary>
    /// SymeNia's Android helpers from a caller's code on the Android stand-in.
    /// </summary>
    [Collection("Forms")]
    public class SymeNiaTests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance. The constructor creates it and Dispose deletes it.
        /// </summary>
        readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "symenia-" + Guid.NewGuid().ToString("N"));
        readonly Context ctx;

        public SymeNiaTests()
        {
            Directory.CreateDirectory(folder);
            // Drops work queued by earlier tests before this one starts.
            MainLoop.Clear();
            // One Application serves both as the global context and as this test's ctx.
            ctx = Application.Context = new Application();
            SKCostants.BasePath = folder;
            // DataDir points inside the test folder, so anything saved there is deleted with it.
            Context.DataDir = System.IO.Path.Combine(folder, "data");
        }

        public void Dispose()
        {
            // Two tests move the asset package path to the temp folder; this puts it back to the
            // test binaries' folder.
            Android.Content.Res.AssetManager.PackagePath = AppContext.BaseDirectory;
            foreach (var name in new[] { "ANDROID_LOCATION", "ANDROID_LOCATION_PROVIDERS", "ANDROID_BLUETOOTH", "ANDROID_BLUETOOTH_PAIRED" })
                Environment.SetEnvironmentVariable(name, null);
            // An IOException from the delete is swallowed, so the test's own result stands.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        // One source for the list, grid and sectioned list: rows are text views reused when handed back.
        class Rows : SKListAdapterDelegate, SKGridAdapterDelegate, SKListHeaderAdapterDelegate
        {
            /// <summary>
            /// Two sections: the flat list and the grid use only the first, while the sectioned
            /// list uses both.
            /// </summary>
            public List<List<string>> Sections = new List<List<string>> { new List<string> { "a", "b" }, new List<string> { "c", "d", "e" } };
            /// <summary>
            /// Items is the first section itself. Adding to Items or replacing one of its entries
            /// changes what every adapter shows after a reload.
            /// </summary>
            public List<string> Items { get { return Sections[0]; } }
            /// <summary>
            /// Null until a row or header is tapped; ItemSelected sets it.
            /// </summary>
            public SKIndexPath? Selected;

            TextView Text(View convertView, string text)
            {
                // A handed-back TextView is reused and only gets new text. Anything else, or null,
                // gives a new view.
                var view = convertView as TextView ?? new TextView(Application.Context);
                view.Text = text;
                return view;
            }

            public int GetItemsCount(ListView listView) { return Items.Count; }
            public Java.Lang.Object GetItem(ListView listView, int position) { return Items[position]; }
            public long GetItemId(ListView listView, int position) { return position; }
            public int GetItemViewType(ListView listView, int position) { return 0; }
            public View GetView(ListView listView, int position, View convertView, ViewGroup parent) { return Text(convertView, Items[position]); }

            public int GetItemsCount(GridView gridView) { return Items.Count; }
            public Java.Lang.Object GetItem(GridView gridView, int position) { return Items[position]; }
            public long GetItemId(GridView gridView, int position) { return position; }
            public View GetView(GridView gridView, int position, View convertView, ViewGroup parent) { return Text(convertView, Items[position]); }

            /// <summary>
            /// Section IDs are 100 + section and row IDs section * 10 + row, so both can be told
            /// apart. The header of section 1 gives 101, and row 1 of section 1 gives 11.
            /// </summary>
            public long GetSectionId(SKListHeaderAdapter adapter, int section) { return 100 + section; }
            public long GetItemId(SKListHeaderAdapter adapter, SKIndexPath indexPath) { return indexPath.section * 10 + indexPath.row; }
            public int GetSectionsCount(SKListHeaderAdapter adapter) { return Sections.Count; }
            public int GetCountInSection(SKListHeaderAdapter adapter, int section) { return Sections[section].Count; }
            public View GetViewForHeader(SKListHeaderAdapter adapter, int section, View convertView, ViewGroup parent) { return Text(convertView, "S" + section); }
            public View GetViewForItem(SKListHeaderAdapter adapter, SKIndexPath indexPath, View convertView, ViewGroup parent) { return Text(convertView, Sections[indexPath.section][indexPath.row]); }
            /// <summary>
            /// Keeps only the last tap. A header tap arrives as an index path with a section only.
            /// </summary>
            public void ItemSelected(SKListHeaderAdapter adapter, SKIndexPath indexPath) { Selected = indexPath; }
        }

        static string[] Texts(ViewGroup group)
        {
            // Reads every child as a TextView, in order; any other child view throws.
            return Enumerable.Range(0, group.ChildCount).Select(i => ((TextView)group.GetChildAt(i)).Text).ToArray();
        }

        [Fact]
        public void Adapters_HandTheirDelegateRowsToTheListAndGrid_AndReload()
        {
            var rows = new Rows();
            var list = new ListView(ctx);
            var listAdapter = new SKListAdapter(rows, list);
            var grid = new GridView(ctx);
            // The grid adapter takes the view first and the delegate second, the list adapter the
            // other way round. Both fill their view as soon as they are built.
            var gridAdapter = new SKGridAdapter(grid, rows);
            Assert.Equal(new[] { "a", "b" }, Texts(list));
            Assert.Equal(new[] { "a", "b" }, Texts(grid));

            rows.Items.Add("z");
            // The added row shows only after each adapter reloads.
            listAdapter.reloadData();
            gridAdapter.reloadData();
            Assert.Equal(new[] { "a", "b", "z" }, Texts(list));
            Assert.Equal(new[] { "a", "b", "z" }, Texts(grid));
            // The delegate answers 2 for position 2, but the grid adapter reports 1002.
            Assert.Equal(1002, gridAdapter.GetItemId(2));

            rows.Items[1] = "B";
            // Reloading one cell redraws only position 1, now with the changed text.
            gridAdapter.reloadCellAtIndex(1);
            Assert.Equal(new[] { "a", "B", "z" }, Texts(grid));
        }

        [Fact]
        public void ListHeaderAdapter_ShowsHeadersAndRows_MapsPositionsAndReportsTheTappedRow()
        {
            var rows = new Rows();
            var list = new ListView(ctx);
            var adapter = new SKListHeaderAdapter(rows, list);

            // Headers come before their rows: S0, a, b, S1, c, d, e. Position 3 is section 1's
            // header, and position 5 is its row 1.
            Assert.Equal(new[] { "S0", "a", "b", "S1", "c", "d", "e" }, Texts(list));
            // Header views carry the tag SKListHeader and rows carry none, which is how the two
            // kinds are told apart.
            Assert.Equal("SKListHeader", (string)list.GetChildAt(3).Tag);
            Assert.Null(list.GetChildAt(4).Tag);
            Assert.Equal(101, adapter.GetItemId(3));
            Assert.Equal(11, adapter.GetItemId(5));
            // An index path with a row finds that row's view; one with only a section finds the
            // header.
            Assert.Same(list.GetChildAt(5), adapter.getCellAtIndex(new SKIndexPath(1, 1)));
            Assert.Same(list.GetChildAt(3), adapter.getCellAtIndex(new SKIndexPath(1)));

            // Clicks at positions 5 and 3 are turned back into index paths, row 1 of section 1 and
            // then section 1, before the delegate hears of them.
            list.PerformItemClick(list.GetChildAt(5), 5, 11);
            Assert.Equal("[SKIndexPath: Index=1-1]", rows.Selected.ToString());
            list.PerformItemClick(list.GetChildAt(3), 3, 101);
            Assert.Equal("[SKIndexPath: Section=1]", rows.Selected.ToString());

            rows.Sections[1][0] = "C";
            // Reloading one index path updates only that row, at position 4.
            adapter.reloadCellAtIndex(new SKIndexPath(1, 0));
            Assert.Equal("C", ((TextView)list.GetChildAt(4)).Text);
            // An empty section inserted first still gets its header, so the list becomes S0, S1,
            // a, b, S2, C, d, e.
            rows.Sections.Insert(0, new List<string>());
            adapter.reloadData();
            Assert.Equal(new[] { "S0", "S1", "a", "b", "S2", "C", "d", "e" }, Texts(list));
        }

        class Picked : SKValuePickerDelegate
        {
            public List<string> Items = new List<string>();
            /// <summary>
            /// Records each choice as index:value, so a callback that never came shows up as a
            /// missing entry.
            /// </summary>
            public void valuePickerItemSelected(SKValuePicker valuePicker, SKValuePickerItem element, int atIndex) { Items.Add(atIndex + ":" + element.value); }
        }

        [Fact]
        public void ValuePicker_ShowsItems_ReportsTheChosenOne_AndChangesItsData()
        {
            var picked = new Picked();
            var picker = new SKValuePicker(ctx, picked, new List<string> { "uno", "due", "tre" });
            // The picker shows only the selected value, which starts at the first one.
            Assert.Equal(new[] { "uno" }, Texts(picker));
            // The value's left padding is 25 dip converted to pixels.
            Assert.Equal(SKAndroidHelper.dipToPx(25), picker.GetChildAt(0).PaddingLeft);

            // A click opens a dialog listing every value. Choosing one tells the delegate, with
            // its index.
            picker.PerformClick();
            var popup = (AlertDialog)Dialog.Top;
            Assert.Equal(new[] { "uno", "due", "tre" }, popup.Choices);
            popup.Choose("due");
            Assert.Equal(new[] { "1:due" }, picked.Items);
            Assert.Equal(1, picker.getSelectedPickerItem().id);
            Assert.Equal(new[] { "due" }, Texts(picker));

            // A new data source keeps the selected position: 1 stays selected, now key b with the
            // text beta.
            picker.changeDataSource(new List<SKValuePickerItem> { new SKValuePickerItem("a", "alfa"), new SKValuePickerItem("b", "beta") });
            Assert.Equal("b", picker.getSelectedPickerItem().key);
            Assert.Equal(new[] { "beta" }, Texts(picker));
            // With false, the selection changes without telling the delegate: the text turns to
            // alfa and the recorded calls stay at 1:due.
            picker.SetSelectedPosition(0, false);
            Assert.Equal(new[] { "1:due" }, picked.Items);
            Assert.Equal(new[] { "alfa" }, Texts(picker));
        }

        class Browser : SKWebViewClientDelegate, SKWebChromeClientListener
        {
            public List<string> Events = new List<string>();
            /// <summary>
            /// What ShouldOverrideUrlLoading answers; true means the delegate handles the link
            /// itself.
            /// </summary>
            public bool TakeOver;

            /// <summary>
            /// Each callback appends one line, so Events keeps the order in which the calls came.
            /// </summary>
            public void OnPageStarted(WebView view, string url, Bitmap favicon) { Events.Add("start " + url); }
            public void OnPageFinished(WebView view, string url) { Events.Add("finish " + url); }
            public void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { Events.Add("error " + errorCode); }
            public bool ShouldOverrideUrlLoading(WebView view, string url) { Events.Add("link " + url); return TakeOver; }
            public void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { }
            public void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { Events.Add("geo " + origin); }
        }

        [Fact]
        public void WebClients_ReportPageStartFinishAndErrors_AndLetTheDelegateTakeOverALink()
        {
            string page = new Uri(System.IO.Path.Combine(folder, "page.html")).AbsoluteUri;
            File.WriteAllText(new Uri(page).LocalPath, "<p>Ciao</p>");
            string missing = new Uri(System.IO.Path.Combine(folder, "missing.html")).AbsoluteUri;
            var browser = new Browser();
            var view = new SKWebView(ctx);
            view.SetWebViewClient(new SKWebViewClient(browser));

            view.LoadUrl(page);
            // Loading runs on the main loop, so the events are awaited: start, then finish.
            Assert.True(MainLoop.RunUntil(() => browser.Events.Count == 2));
            Assert.Equal(new[] { "start " + page, "finish " + page }, browser.Events);
            Assert.Equal("<p>Ciao</p>", view.Document);

            browser.Events.Clear();
            browser.TakeOver = true;
            // With TakeOver true only the link is reported, and nothing loads.
            view.FollowLink("file:///other.html");
            browser.TakeOver = false;
            // With TakeOver false the link loads. A missing file reports start, then error
            // FileNotFound, then finish, for five events in all.
            view.FollowLink(missing);
            Assert.True(MainLoop.RunUntil(() => browser.Events.Count == 5));
            Assert.Equal(new[] { "link file:///other.html", "link " + missing, "start " + missing, "error FileNotFound", "finish " + missing }, browser.Events);

            // The chrome client passes the geolocation prompt on to its listener; the callback
            // given here is null.
            new SKWebChromeClient(browser).OnGeolocationPermissionsShowPrompt("http://mappa", null);
            Assert.Equal("geo http://mappa", browser.Events.Last());

            view.EvaluateJavascript("mostra(1)");
            // EvaluateJavascript is checked again at SDK level 18. The finally block puts the
            // level back to Q for later tests.
            Build.VERSION.SdkInt = (BuildVersionCodes)18;
            try { view.EvaluateJavascript("mostra(2)"); }
            finally { Build.VERSION.SdkInt = BuildVersionCodes.Q; }
            Assert.Equal(new[] { "mostra(1)", "mostra(2)" }, view.EvaluatedScripts);
            // A load that failed still leaves the view's URL at the missing file.
            Assert.Equal(missing, view.Url);
        }

        class Listener : SKWebViewClientListener
        {
            /// <summary>
            /// A listener without ShouldOverrideUrlLoading leaves link handling to the client.
            /// </summary>
            public void OnPageStarted(WebView view, string url, Bitmap favicon) { }
            public void OnPageFinished(WebView view, string url) { }
            public void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        }

        class Handler : SslErrorHandler
        {
            public bool Cancelled;
            /// <summary>
            /// Records the cancel instead of acting on it.
            /// </summary>
            public override void Cancel() { Cancelled = true; }
        }

        [Fact]
        public void WebViewClient_WithoutADelegate_LoadsTheLinkInTheSameView_AndCancelsACertificateError()
        {
            var listener = new Listener();
            var view = new WebView(ctx);
            var client = new SKWebViewClient(listener);
            view.SetWebViewClient(client);
            // Without a delegate, the client loads the link in the same view.
            view.FollowLink("file:///pagina.html");
            Assert.Equal("file:///pagina.html", view.Url);

            var handler = new Handler();
            client.OnReceivedSslError(view, handler, new Android.Net.Http.SslError("https://pagina"));
            // The client cancels on a certificate error instead of proceeding.
            Assert.True(handler.Cancelled);
        }

        [Fact]
        public void Widgets_ButtonCircleAndFont()
        {
            // Image 5 is shown normally and image 7 when selected. The image view is as wide as
            // the 60 passed as the third argument.
            var button = new SKButton(ctx, 300, 60, "Vai", 5, SKButtonImagePosition.SKButtonImagePositionRight, Color.Black, Color.White, Color.White, Color.Black, 7);
            Assert.Same(button.textView, button.GetChildAt(0));
            Assert.Equal(5, button.imageView.ImageResource);
            Assert.Equal(60, button.imageView.LayoutParameters.Width);
            // Selecting swaps the text colour, image and background; unselecting restores the
            // normal ones.
            button.Selected = true;
            Assert.Equal(Color.White.ToArgb(), button.textView.CurrentTextColor);
            Assert.Equal(7, button.imageView.ImageResource);
            Assert.Equal(Color.Black, ((ColorDrawable)button.Background).Color);
            button.Selected = false;
            Assert.Equal(Color.Black.ToArgb(), button.textView.CurrentTextColor);
            Assert.Equal(5, button.imageView.ImageResource);
            // A new normal image replaces 5 and survives a select and unselect round.
            button.Image = 9;
            button.Selected = true;
            button.Selected = false;
            Assert.Equal(9, button.imageView.ImageResource);
            // A blank title and image 0 hide the text and image views entirely.
            button.Title = " ";
            button.Image = 0;
            Assert.Equal(ViewStates.Gone, button.textView.Visibility);
            Assert.Equal(ViewStates.Gone, button.imageView.Visibility);

            var red = new Color(unchecked((int)0xFFFF0000));
            // Fill is red and the stroke black, 3 wide. Setting the properties later changes the
            // same drawable.
            var circle = new SKCircleView(ctx, 100, Color.Transparent, red, Color.Black, 3);
            var shape = (GradientDrawable)circle.Drawable;
            Assert.Equal(red.ToArgb(), shape.Color);
            Assert.Equal(3, shape.StrokeWidth);
            circle.strokeColor = Color.White;
            circle.fillColor = Color.Black;
            Assert.Equal(Color.White, shape.StrokeColor);
            Assert.Equal(Color.Black.ToArgb(), shape.Color);

            var text = new TextView(ctx);
            // System font at 18 with bold and italic gives sans serif, BoldItalic and size 54. At
            // the density where dipToPx(10) is 30, 18 dip is 18 × 3 pixels.
            Assert.True(SKDroidFont.SystemFont(18, true, true).applyToTextView(text));
            Assert.Same(Typeface.SansSerif, text.Typeface);
            Assert.Equal(TypefaceStyle.BoldItalic, text.TypefaceStyle);
            Assert.Equal(18 * 3f, text.TextSize);
            // A font file that cannot be found leaves the text view's size unchanged.
            SKDroidFont.FromFile("missing.ttf", 0).applyToTextView(text);
            Assert.Equal(18 * 3f, text.TextSize);
        }

        // A 40x20 JPEG, red on the left half, blue on the right, with an EXIF orientation tag when given.
        static byte[] Jpeg(int orientation)
        {
            using (var bitmap = new SKBitmap(40, 20))
            using (var canvas = new SKCanvas(bitmap))
            {
                // Blue fills the bitmap, then red covers x 0 to 20, the left half.
                canvas.Clear(SKColors.Blue);
                canvas.DrawRect(0, 0, 20, 20, new SKPaint { Color = SKColors.Red });
                var jpeg = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 95).ToArray().ToList();
                // With a positive orientation, the EXIF segment is inserted right after the first
                // two bytes of the encoded image. Orientation 0 leaves the JPEG as encoded.
                if (orientation > 0)
                    jpeg.InsertRange(2, new byte[] { 0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8, 0, 1, 1, 0x12, 0, 3, 0, 0, 0, 1, 0, (byte)orientation, 0, 0, 0, 0, 0, 0 });
                return jpeg.ToArray();
            }
        }

        /// <summary>
        /// In an ARGB int, bits 16 to 23 are red and bits 0 to 7 blue. A pixel counts as red when
        /// red is above 200 and blue below 60.
        /// </summary>
        static bool IsRed(int argb) { return (argb >> 16 & 0xFF) > 200 && (argb & 0xFF) < 60; }

        [Fact]
        public void AndroidHelper_ColoursSizesResourcesAndUprightBitmaps()
        {
            // Six hex digits get full alpha. Eight digits give alpha first, so 80FF8000 keeps
            // alpha 0x80. The leading # is optional.
            Assert.Equal(unchecked((int)0xFFFF8000), SKAndroidHelper.HexToColor("#FF8000").ToArgb());
            Assert.Equal(unchecked((int)0x80FF8000), SKAndroidHelper.HexToColor("80FF8000").ToArgb());
            // Text that is not hex gives black.
            Assert.Equal(Color.Black, SKAndroidHelper.HexToColor("verde"));
            // Three digits are repeated as a group: #abc becomes ABCABC with full alpha.
            Assert.Equal(unchecked((int)0xFFABCABC), SKAndroidHelper.HexToColor("#abc").ToArgb());
            // Inverting subtracts each colour channel from 255 and keeps alpha: 0x10, 0x20, 0x30
            // become 0xEF, 0xDF, 0xCF, and 0x80 alpha stays.
            Assert.Equal(unchecked((int)0xFFEFDFCF), SKAndroidHelper.InvertedColor(new Color(unchecked((int)0xFF102030))).ToArgb());
            Assert.Equal(unchecked((int)0x80EFDFCF), SKAndroidHelper.InvertedColor(new Color(unchecked((int)0x80102030))).ToArgb());

            // At density 3, 10 dip is 30 px, and 30 px converts back to 10 dip.
            Assert.Equal(30, SKAndroidHelper.dipToPx(10));
            Assert.Equal(10, SKAndroidHelper.pxToDip(30));
            // Even with a null context the screen size comes back as 1080 by 1920.
            var screen = SKAndroidHelper.getScreenSize(null);
            Assert.Equal(new[] { 1080, 1920 }, new[] { screen.X, screen.Y });
            Assert.True(SKAndroidHelper.isPhone(ctx));

            Android.Content.Res.AssetManager.PackagePath = folder;
            Directory.CreateDirectory(System.IO.Path.Combine(folder, "res", "drawable"));
            File.WriteAllBytes(System.IO.Path.Combine(folder, "res", "drawable", "logo.png"), new byte[0]);
            // A path with a folder, an upper-case letter and an extension maps to the drawable
            // named logo. The folder and extension are dropped and the name is lower-cased.
            int id = SKAndroidHelper.getResourceIdForDrawable("img/Logo.png", ctx);
            Assert.NotEqual(0, id);
            Assert.Equal(id, ctx.Resources.GetIdentifier("logo", "drawable", ctx.PackageName));
            // No mipmap named logo exists, so the mipmap lookup gives 0.
            Assert.Equal(0, SKAndroidHelper.getResourceIdForMipmap("img/Logo.png", ctx));

            // With no sample size given, the 40x20 image comes back halved to 20x10.
            // bitmapFromStreamTemp with 0 keeps full size.
            var halved = SKAndroidHelper.bitmapFromStream(new MemoryStream(Jpeg(0)));
            Assert.Equal(new[] { 20, 10 }, new[] { halved.Width, halved.Height });
            var full = SKAndroidHelper.bitmapFromStreamTemp(new MemoryStream(Jpeg(0)), 0);
            Assert.Equal(new[] { 40, 20 }, new[] { full.Width, full.Height });
            // Ten bytes that are not an image give null rather than throwing.
            Assert.Null(SKAndroidHelper.bitmapFromStream(new MemoryStream(new byte[10]), 2, true));

            // Orientation 6: the camera was turned a quarter; upright, the red half is on top.
            string photo = System.IO.Path.Combine(folder, "photo.jpg");
            File.WriteAllBytes(photo, Jpeg(6));
            // Sample size 2 halves 40x20 to 20x10, and orientation 6 turns it to 10x20 with the
            // red half on top. Pixel (5, 2) is red; (5, 17) is not.
            var upright = SKAndroidHelper.bitmapFromPath(photo, 2);
            Assert.Equal(new[] { 10, 20 }, new[] { upright.Width, upright.Height });
            Assert.True(IsRed(upright.GetPixel(5, 2)));
            Assert.False(IsRed(upright.GetPixel(5, 17)));
            // A file that does not exist gives null.
            Assert.Null(SKAndroidHelper.bitmapFromPath(System.IO.Path.Combine(folder, "none.jpg")));

            var image = new ImageView(ctx);
            // Sample size 1 keeps full size, so the upright 40x20 photo is 40 pixels high.
            Assert.True(SKAndroidHelper.loadImageFromPath(image, photo, 1));
            Assert.Equal(40, image.ImageBitmap.Height);
        }

        class Updates : SKLocationManagerListener
        {
            public int Count;
            public void SKLocationManagerReady(SKLocationManager manager) { }
            public void SKLocationManagerAuthDenied(SKLocationManager manager) { }
            /// <summary>
            /// Counts updates, so a paused manager shows up as an unchanged count.
            /// </summary>
            public void SKLocationManagerUpdate(SKLocationManager manager, SKLocation location) { Count++; }
            public void SKLocationManagerError(SKLocationManager manager, int errorCode, string errorDescription) { }
        }

        [Fact]
        public void LocationManager_PicksItsProvider_FallsBack_PassesUpdates_AndPausesInBackground()
        {
            // The location variable supplies the current position, and the providers variable
            // lists which providers the device has.
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "43.1,12.5");
            Environment.SetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS", "network,passive");
            // Without gps, a request for Hight settles on Medium. Low asked for stays Low. With
            // passive alone, even Medium drops to Low.
            Assert.Equal(SKLocationAccuracy.Medium, new SKDroidLocationManager(SKLocationAccuracy.Hight).accuracy);
            Assert.Equal(SKLocationAccuracy.Low, new SKDroidLocationManager(SKLocationAccuracy.Low).accuracy);
            Environment.SetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS", "passive");
            Assert.Equal(SKLocationAccuracy.Low, new SKDroidLocationManager(SKLocationAccuracy.Medium).accuracy);

            // With the providers variable cleared, the shared instance keeps the Hight it asks
            // for.
            Environment.SetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS", null);
            var manager = SKDroidLocationManager.initSharedInstance(SKLocationAccuracy.Hight);
            var updates = new Updates();
            manager.addListener(updates);
            Assert.Equal(SKLocationAccuracy.Hight, manager.accuracy);
            manager.start();
            // start sets lastLocation from the current position at once.
            Assert.Equal(43.1, manager.lastLocation.latitude);
            // Lets queued start-up work finish before updates are counted.
            MainLoop.RunUntilIdle(50);
            var system = (Android.Locations.LocationManager)ctx.GetSystemService(Context.LocationService);
            int before = updates.Count;
            // Each position change reaches the listener once.
            system.PositionChanged();
            Assert.Equal(before + 1, updates.Count);

            Environment.SetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS", "network,passive");
            // Turning gps off with only network and passive left drops the accuracy to Medium.
            // Turning it on again restores Hight.
            system.ProviderSwitched("gps", false);
            Assert.Equal(SKLocationAccuracy.Medium, manager.accuracy);
            Environment.SetEnvironmentVariable("ANDROID_LOCATION_PROVIDERS", null);
            system.ProviderSwitched("gps", true);
            Assert.Equal(SKLocationAccuracy.Hight, manager.accuracy);

            // While the app is in the background, position changes reach no listener. Back in the
            // foreground, once the loop has run, they arrive again.
            SKDroidLocationManager.setAppBackgroundStatus(true);
            before = updates.Count;
            system.PositionChanged();
            Assert.Equal(before, updates.Count);
            SKDroidLocationManager.setAppBackgroundStatus(false);
            MainLoop.RunUntilIdle(50);
            before = updates.Count;
            system.PositionChanged();
            Assert.Equal(before + 1, updates.Count);
            manager.stop();
        }

        [Fact]
        public void DroidLocalization_PicksTheLanguage_AndPersistsIt()
        {
            Android.Content.Res.AssetManager.PackagePath = folder;
            // Writes a default, an Italian and a German strings file under the package path's res
            // folder; there is no French one.
            foreach (var values in new[] { "values|Hello", "values-it|Ciao", "values-de|Hallo" })
            {
                var parts = values.Split('|');
                Directory.CreateDirectory(System.IO.Path.Combine(folder, "res", parts[0]));
                File.WriteAllText(System.IO.Path.Combine(folder, "res", parts[0], "strings.xml"), "<resources><string name=\"hello\">" + parts[1] + "</string></resources>");
            }
            // The device locale is French, which has no strings file.
            ctx.Resources.Configuration.Locale = new Java.Util.Locale("fr");

            // On first initialization, the language passed in wins over the device locale.
            var loc = SKDroidLocalization.initSharedInstance("it");
            Assert.Equal("it", loc.currentLocale);
            Assert.Equal("Ciao", loc.localizedString("hello"));
            // A missing key gives back the default passed in.
            Assert.Equal("none", loc.localizedString("missing", "none"));
            // de-AT is taken as de: the region is dropped and the German file is used.
            Assert.True(loc.setLocale("de-AT"));
            Assert.Equal("de", loc.currentLocale);
            Assert.Equal("Hallo", loc.localizedString("hello"));
            // fr fails because no values-fr folder exists.
            Assert.False(loc.setLocale("fr"));

            // A new Application with the same data folder still gets de from
            // initSharedInstance("it"). The last chosen locale was saved and wins over the
            // argument.
            Application.Context = new Application();
            Assert.Equal("de", SKDroidLocalization.initSharedInstance("it").currentLocale);
        }

        class Screen : SKActivity
        {
            /// <summary>
            /// Clears the static first-create flag, so the creates below start from it unset
            /// whatever earlier tests did.
            /// </summary>
            public static void Reset() { initialContextIsCreated = false; }
        }

        class FormsScreen : GarveVelActivity
        {
        }

        [Fact]
        public void Activities_LifecycleHooks()
        {
            Environment.SetEnvironmentVariable("ANDROID_LOCATION", "43.1,12.5");
            var manager = SKDroidLocationManager.initSharedInstance(SKLocationAccuracy.Hight);
            var updates = new Updates();
            manager.addListener(updates);
            var system = (Android.Locations.LocationManager)ctx.GetSystemService(Context.LocationService);
            Screen.Reset();
            var first = new Screen();
            var second = new Screen();
            // Both screens are created and resumed in order, so the second ends up as the resumed
            // one. The progress HUD then opens its dialog on it.
            MainLoop.Run(() =>
            {
                first.PerformCreate(null);
                second.PerformCreate(null);
                first.PerformResume();
                second.PerformResume();
                manager.start();
                SKProgressHud.SharedInstance.Show(false);
            });
            Assert.Same(second, Dialog.Top.Context);
            MainLoop.Run(() => SKProgressHud.SharedInstance.Hide(false));

            // Leaving the resumed screen pauses location updates, and resuming it starts them
            // again.
            second.PerformUserLeaving();
            int before = updates.Count;
            system.PositionChanged();
            Assert.Equal(before, updates.Count);
            MainLoop.Run(() => second.PerformResume());
            system.PositionChanged();
            Assert.True(updates.Count > before);
            manager.stop();

            var intent = new Intent("android.intent.action.VIEW");
            // A new intent replaces the screen's Intent.
            second.PerformNewIntent(intent);
            Assert.Same(intent, second.Intent);

            // With Bluetooth reported off, enabling it completes with false.
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "off");
            var forms = new FormsScreen();
            MainLoop.Run(() => forms.PerformCreate(null));
            // Creating a GarveVelActivity makes it Current.
            Assert.Same(forms, GarveVelActivity.Current);
            var enabling = new DroidBluetoothServices().EnableBluetooth(GarveVelActivity.Current);
            Assert.True(MainLoop.RunUntil(() => enabling.IsCompleted));
            Assert.False(enabling.Result);
        }

        [Fact]
        public void BluetoothDevice_ConnectsAndExposesItsStreams()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            int port = ((IPEndPoint)printer.LocalEndpoint).Port;
            // Entries are separated by semicolons. Each is address|name plus, when present, the
            // host:port the device connects to; the second entry has none.
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH_PAIRED", "00:11:22:33:44:55|Stampante|127.0.0.1:" + port + ";66:77:88:99:AA:BB|Cuffie");
            var services = new DroidBluetoothServices();

            var paired = services.GetPairedDevices().ToList();
            Assert.Equal(new[] { "Stampante", "Cuffie" }, paired.Select(d => d.Name));
            var device = (SKBluetoothDeviceAndroid)services.GetDeviceByAddress("00:11:22:33:44:55");
            Assert.True(device.IsBounded());
            // The streams stay null until Connect.
            Assert.Null(device.InputStream);

            // Accepting starts before Connect, so the incoming connection is taken when it comes.
            var accepted = printer.AcceptTcpClientAsync();
            Assert.True(device.Connect("00001101-0000-1000-8000-00805F9B34FB"));
            using (var other = accepted.Result)
            {
                // Bytes written to OutputStream reach the listener, and a byte sent back is read
                // from InputStream.
                device.OutputStream.Write(new byte[] { 1, 2, 3 });
                var got = new byte[3];
                other.GetStream().ReadExactly(got);
                Assert.Equal(new byte[] { 1, 2, 3 }, got);
                other.GetStream().Write(new byte[] { 9 });
                Assert.Equal(9, device.InputStream.ReadByte());
            }
            // Disconnect returns true after the connected session.
            Assert.True(device.Disconnect());
            printer.Stop();

            // A well-formed address that is not paired gives a device that is not bonded.
            Assert.False(services.GetDeviceByAddress("12:34:56:78:9A:BC").IsBounded());
            // A paired device with no endpoint throws IOException on Connect.
            Assert.Throws<IOException>(() => paired[1].Connect("00001101-0000-1000-8000-00805F9B34FB"));
            // A string that is not an address throws ArgumentException.
            Assert.Throws<ArgumentException>(() => services.GetDeviceByAddress("stampante"));
        }

        [Fact]
        public void PlatformServices_MailShareOpenAndStayAwake()
        {
            SKLocalization.initSharedInstance(null, new string[] { "it" }, "it", false, true);
            var activity = new Activity();
            // The file is never written; only its path goes into the intents.
            string file = System.IO.Path.Combine(folder, "gita a piedi.gpx");

            // Comma-separated recipients become an array. A null cc leaves the Cc extra out
            // entirely. One attachment with HTML gives a SendMultiple intent of type text/html,
            // wrapped in a chooser.
            Assert.True(DroidPlatformServices.SendMail("a@posta.it,b@posta.it", null, "c@posta.it", "Gita", "<b>Ciao</b>", true, new[] { file }, null, activity));
            // Context.StartedIntents records every intent started, newest last.
            var chooser = Context.StartedIntents.Last();
            var mail = (Intent)chooser.Extras[Intent.ExtraIntent];
            Assert.Equal(Intent.ActionChooser, chooser.Action);
            Assert.Equal(Intent.ActionSendMultiple, mail.Action);
            Assert.Equal("text/html", mail.Type);
            Assert.Equal(new[] { "a@posta.it", "b@posta.it" }, mail.Extras[Intent.ExtraEmail]);
            Assert.Equal(new[] { "c@posta.it" }, mail.Extras[Intent.ExtraBcc]);
            Assert.False(mail.Extras.ContainsKey(Intent.ExtraCc));
            var uri = ((IList<IParcelable>)mail.Extras[Intent.ExtraStream]).Single().ToString();
            Assert.StartsWith("content://", uri);
            // The attachment is shared as a content URI, with the spaces in its name encoded as
            // %20.
            Assert.EndsWith("/gita%20a%20piedi.gpx", uri);

            // Opening the same file gives a view intent with the same URI and read permission
            // granted.
            DroidPlatformServices.OpenFile(file, "application/gpx+xml", activity);
            var open = (Intent)Context.StartedIntents.Last().Extras[Intent.ExtraIntent];
            Assert.Equal(Intent.ActionView, open.Action);
            Assert.Equal(uri, open.Data.ToString());
            Assert.Equal(ActivityFlags.GrantReadUriPermission, open.Flags);
            DroidPlatformServices.ShareUrl("http://gita", activity);
            Assert.Equal("http://gita", ((Intent)Context.StartedIntents.Last().Extras[Intent.ExtraIntent]).Extras[Intent.ExtraText]);

            // StayAwake sets KeepScreenOn on the activity's window and clears it again with false.
            DroidPlatformServices.StayAwake(true, activity);
            Assert.Equal(WindowManagerFlags.KeepScreenOn, activity.Window.Flags);
            DroidPlatformServices.StayAwake(false, activity);
            Assert.Equal((WindowManagerFlags)0, activity.Window.Flags);
            Assert.True(DroidPlatformServices.KeepWiFiAwake(true, activity));
            // KeepWiFiAwake needs an activity; with null it returns false.
            Assert.False(DroidPlatformServices.KeepWiFiAwake(true, null));
        }
    }
}
