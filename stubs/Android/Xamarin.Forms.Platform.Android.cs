// Stand-in for the Android host (plain): the Forms platform for Android. FormsAppCompatActivity shows the app's pages:
// for each element shown whose type has a registered renderer it creates that renderer and sets its element, lays the
// pages out on the screen, raises appearing/disappearing, and shows the Forms alerts and action sheets as dialogs. The
// renderer bases create their native control and copy the element's plain values (text, colours, font size, an entry's
// input type, enabled, visibility) to it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;
using AColor = Android.Graphics.Color;
using AButton = Android.Widget.Button;
using AListView = Android.Widget.ListView;
using AProgressBar = Android.Widget.ProgressBar;
using AWebView = Android.Webkit.WebView;
using AlertDialog = Android.App.AlertDialog;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        // The activity whose app is on the screen.
        static FormsAppCompatActivity shown;
        static bool dirty;
        Application application;
        List<Page> chain = new List<Page>();
        bool started;

        static FormsAppCompatActivity() { MainLoop.WorkDone += () => shown?.UpdateScreen(); }

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        // The page on the screen: the top modal page, else the main page, down to the page its containers show.
        public Page CurrentPage { get { return chain.LastOrDefault(); } }

        protected void LoadApplication(Application application)
        {
            if (shown != null)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(shown, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(shown, Page.ActionSheetSignalName);
            }
            shown = this;
            this.application = application;
            Application.Current = application;
            global::Android.App.Dialog.DismissAll();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => ShowAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => ShowActionSheet(args));
            application.DescendantAdded += (sender, e) => dirty = true;
            dirty = true;
            UpdateScreen();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (application == null)
                return;
            if (started)
                application.SendResume();
            else
                application.SendStart();
            started = true;
            UpdateScreen();
        }

        protected override void OnPause()
        {
            application?.SendSleep();
            base.OnPause();
        }

        // A modal page goes back first, then the main page; with nothing to go back to, the activity closes.
        public override void OnBackPressed()
        {
            var main = application?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
                return;
            }
            if (main == null || !main.SendBackButtonPressed())
                base.OnBackPressed();
        }

        internal static void Invalidate() { dirty = true; }

        void ShowAlert(AlertArguments args)
        {
            var dialog = new AlertDialog(this) { Title = args.Title, Message = args.Message };
            if (args.Accept != null)
                dialog.AddChoice(args.Accept, () => args.SetResult(true));
            if (args.Cancel != null)
                dialog.AddChoice(args.Cancel, () => args.SetResult(false));
            dialog.CancelEvent += (sender, e) => args.SetResult(false);
            dialog.Show();
        }

        void ShowActionSheet(ActionSheetArguments args)
        {
            var dialog = new AlertDialog(this) { Title = args.Title };
            foreach (var button in args.Buttons.Where(b => b != null))
                dialog.AddChoice(button, () => args.SetResult(button));
            if (args.Destruction != null)
                dialog.AddChoice(args.Destruction, () => args.SetResult(args.Destruction));
            if (args.Cancel != null)
                dialog.AddChoice(args.Cancel, () => args.SetResult(args.Cancel));
            dialog.CancelEvent += (sender, e) => args.SetResult(args.Cancel);
            dialog.Show();
        }

        // After each run of work: a newly shown page makes the old one disappear and appears; new elements get renderers.
        void UpdateScreen()
        {
            Page root = application.MainPage;
            if (root != null && root.Navigation.ModalStack.Count > 0)
                root = root.Navigation.ModalStack.Last();
            var now = new List<Page>();
            for (var page = root; page != null; page = page is IPageContainer<Page> container ? container.CurrentPage : (page as FlyoutPage)?.Detail)
                now.Add(page);
            if (!now.SequenceEqual(chain))
            {
                var old = chain;
                chain = now;
                dirty = true;
                for (int i = old.Count - 1; i >= 0; i--)
                    if (!now.Contains(old[i]))
                        old[i].SendDisappearing();
            }
            if (dirty && root != null)
            {
                dirty = false;
                Platform.Render(root, null, this);
                var screen = Device.Info.ScaledScreenSize;
                if (root.Bounds != new Rectangle(Point.Zero, screen))
                    root.Layout(new Rectangle(Point.Zero, screen));
                else
                    root.ForceLayout();
            }
            // Pages appear once the activity has started.
            if (started)
                foreach (var page in chain)
                    page.SendAppearing();
        }
    }

    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static readonly ConditionalWeakTable<Cell, AView> cells = new ConditionalWeakTable<Cell, AView>();
        static readonly ConditionalWeakTable<ListView, object> watched = new ConditionalWeakTable<ListView, object>();

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            renderers.TryGetValue(element, out var renderer);
            return renderer;
        }

        // The renderer registered for the element's type (or the nearest base type), given the element; null when none.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var renderer = Create<IVisualElementRenderer>(element, context);
            if (renderer == null)
                return null;
            renderers.AddOrUpdate(element, renderer);
            renderer.SetElement(element);
            return renderer;
        }

        // The rows of a list in screen order: group headers (Index -1) and cells.
        public static IList<(Cell Cell, int Group, int Index)> GetRows(ListView list)
        {
            var rows = new List<(Cell, int, int)>();
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                for (int i = 0; i < items.Count; i++)
                    rows.Add((items[i], -1, i));
                return rows;
            }
            for (int g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                rows.Add((group.HeaderContent, g, -1));
                for (int i = 0; i < group.Count; i++)
                    rows.Add((group[i], g, i));
            }
            return rows;
        }

        static T Create<T>(object element, Context context) where T : class
        {
            var type = Registrar.Registered.GetHandlerTypeForObject(element);
            if (type == null || !typeof(T).IsAssignableFrom(type))
                return null;
            var withContext = type.GetConstructor(new[] { typeof(Context) });
            return (T)(withContext != null ? withContext.Invoke(new object[] { context }) : Activator.CreateInstance(type));
        }

        // Renders what the element shows: a container its current page, a list its rows, any other its children.
        internal static void Render(Element element, ViewGroup parent, Context context)
        {
            if (element is VisualElement visual)
            {
                visual.IsPlatformEnabled = true;
                var renderer = GetRenderer(visual) ?? CreateRendererWithContext(visual, context);
                if (renderer != null)
                {
                    if (parent != null && renderer.View.Parent == null)
                        parent.AddView(renderer.View);
                    parent = renderer.View as ViewGroup ?? parent;
                }
            }
            if (element is IPageContainer<Page> container)
            {
                if (container.CurrentPage != null)
                    Render(container.CurrentPage, parent, context);
                return;
            }
            if (element is ListView list)
                RenderRows(list, (GetRenderer(list) as ListViewRenderer)?.Control ?? parent, context);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Render(child, parent, context);
        }

        static void RenderRows(ListView list, ViewGroup parent, Context context)
        {
            if (!watched.TryGetValue(list, out _))
            {
                watched.Add(list, null);
                var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                items.CollectionChanged += (sender, e) => FormsAppCompatActivity.Invalidate();
                items.GroupedCollectionChanged += (sender, e) => FormsAppCompatActivity.Invalidate();
            }
            bool ownRows = parent is AListView;
            if (ownRows)
                parent.RemoveAllViews();
            foreach (var row in GetRows(list))
            {
                var cell = row.Cell;
                if (cell == null)
                    continue;
                if (!cells.TryGetValue(cell, out var view))
                {
                    var renderer = Create<CellRenderer>(cell, context) ?? (cell is ViewCell ? new ViewCellRenderer() : new CellRenderer());
                    view = renderer.GetCell(cell, null, parent, context);
                    cells.Add(cell, view);
                }
                if (ownRows || (parent != null && view.Parent == null))
                    parent.AddView(view);
                if (cell is ViewCell viewCell && viewCell.View != null)
                    Render(viewCell.View, view as ViewGroup, context);
            }
        }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            return new AColor((int)((uint)(self.A * 255) << 24 | (uint)(self.R * 255) << 16 | (uint)(self.G * 255) << 8 | (uint)(self.B * 255)));
        }
    }

    public static class FontExtensions
    {
        // The font's size in scaled pixels: its own, the platform's named size, or the default 14.
        public static float ToScaledPixel(this Font self)
        {
            if (self.IsDefault)
                return 14;
            return (float)(self.UseNamedSize ? Device.GetNamedSize(self.NamedSize, typeof(Label), false) : self.FontSize);
        }
    }

    // Copies of an element's plain values to a native control; a null property name copies them all.
    static class NativeValues
    {
        internal static bool Changed(string propertyName, params BindableProperty[] properties)
        {
            return propertyName == null || properties.Any(p => p.PropertyName == propertyName);
        }

        internal static void Text(TextView view, string propertyName, BindableProperty textProperty, string text, BindableProperty colorProperty, Color color, BindableProperty fontSizeProperty, double fontSize)
        {
            if (Changed(propertyName, textProperty))
                view.Text = text;
            if (Changed(propertyName, colorProperty) && !color.IsDefault)
                view.SetTextColor(color.ToAndroid());
            if (Changed(propertyName, fontSizeProperty) && fontSize > 0)
                view.SetTextSize(ComplexUnitType.Sp, (float)fontSize);
        }
    }

    public class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer() : this(Forms.Context) { }
        public VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element { get { return Element; } }
        public AView View { get { return this; } }

        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;

        void IVisualElementRenderer.SetElement(VisualElement element) { SetElement((TElement)element); }

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
            {
                old.PropertyChanged -= HandlePropertyChanged;
                ((IVisualElementController)old).BatchCommitted -= HandleBatchCommitted;
            }
            Element = element;
            if (element != null)
            {
                element.PropertyChanged += HandlePropertyChanged;
                ((IVisualElementController)element).BatchCommitted += HandleBatchCommitted;
            }
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null)
            {
                UpdateVisibility();
                UpdateLayout();
            }
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { ElementChanged?.Invoke(this, e); }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
                UpdateVisibility();
            else if (!((IVisualElementController)Element).Batched && NativeValues.Changed(e.PropertyName, VisualElement.XProperty, VisualElement.YProperty, VisualElement.WidthProperty, VisualElement.HeightProperty))
                UpdateLayout();
        }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e) { OnElementPropertyChanged(sender, e); }
        void HandleBatchCommitted(object sender, EventArg<VisualElement> e) { UpdateLayout(); }

        void UpdateVisibility() { Visibility = Element.IsVisible ? ViewStates.Visible : ViewStates.Invisible; }

        // The element's bounds (dp) on the screen in pixels, as the phone lays the native view out.
        void UpdateLayout()
        {
            if (Element.Width < 0 || Element.Height < 0)
                return;
            float density = Context.Resources.DisplayMetrics.Density;
            Layout((int)(Element.X * density), (int)(Element.Y * density), (int)((Element.X + Element.Width) * density), (int)((Element.Y + Element.Height) * density));
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer() { }
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() { return default(TNativeView); }

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            if (control == null)
                return;
            AddView(control);
            control.Enabled = Element?.IsEnabled ?? true;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null)
            {
                var control = CreateNativeControl();
                if (control != null)
                    SetNativeControl(control);
            }
            if (e.NewElement != null && Control != null)
            {
                Control.Enabled = e.NewElement.IsEnabled;
                CopyValues(null);
            }
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Control != null)
            {
                if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
                    Control.Enabled = Element.IsEnabled;
                CopyValues(e.PropertyName);
            }
            base.OnElementPropertyChanged(sender, e);
        }

        // The element's plain values to the native control: the changed one, or all for a null name.
        internal virtual void CopyValues(string propertyName) { }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { Control?.Layout(0, 0, r - l, b - t); }
    }

    public class ViewRenderer : ViewRenderer<View, AView>
    {
        public ViewRenderer() { }
        public ViewRenderer(Context context) : base(context) { }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer() { }
        public ButtonRenderer(Context context) : base(context) { }

        protected override AButton CreateNativeControl()
        {
            var button = new AButton(Context) { Clickable = true };
            button.Click += (sender, e) => ((IButtonController)Element)?.SendClicked();
            return button;
        }

        internal override void CopyValues(string p) { NativeValues.Text(Control, p, Button.TextProperty, Element.Text, Button.TextColorProperty, Element.TextColor, Button.FontSizeProperty, Element.FontSize); }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer() { }
        public LabelRenderer(Context context) : base(context) { }

        protected override TextView CreateNativeControl() { return new TextView(Context); }

        internal override void CopyValues(string p)
        {
            p = p == Label.FormattedTextProperty.PropertyName ? Label.TextProperty.PropertyName : p;
            // Formatted text is shown here as plain text, with no span's own colour or font,
            // unlike Xamarin.Forms, which builds styled spans on the native text view.
            NativeValues.Text(Control, p, Label.TextProperty, Element.FormattedText?.ToString() ?? Element.Text, Label.TextColorProperty, Element.TextColor, Label.FontSizeProperty, Element.FontSize);
        }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EntryEditText : FormsEditText
    {
        public EntryEditText(Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer() { }
        public EntryRenderer(Context context) : base(context) { }

        // What the user types goes back to the element.
        protected override FormsEditText CreateNativeControl()
        {
            var edit = new EntryEditText(Context);
            edit.TextChanged += (sender, e) => ((IElementController)Element)?.SetValueFromRenderer(Entry.TextProperty, edit.Text);
            return edit;
        }

        /// <summary>
        /// Only the Numeric keyboard gets its own input class in this stub, and a numeric password
        /// stays readable; every other keyboard is plain text. Xamarin.Forms also maps the Email,
        /// Telephone, Url and other keyboards to their own Android input types.
        /// </summary>
        internal override void CopyValues(string p)
        {
            NativeValues.Text(Control, p, Entry.TextProperty, Element.Text, Entry.TextColorProperty, Element.TextColor, Entry.FontSizeProperty, Element.FontSize);
            if (NativeValues.Changed(p, Entry.PlaceholderProperty))
                Control.Hint = Element.Placeholder;
            // The keyboard's class; a password's text is hidden.
            if (NativeValues.Changed(p, InputView.KeyboardProperty, Entry.IsPasswordProperty))
                Control.InputType = Element.Keyboard == Keyboard.Numeric ? global::Android.Text.InputTypes.ClassNumber
                    : global::Android.Text.InputTypes.ClassText | (Element.IsPassword ? global::Android.Text.InputTypes.TextVariationPassword : 0);
        }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        public EditorRenderer() { }
        public EditorRenderer(Context context) : base(context) { }

        protected override FormsEditText CreateNativeControl()
        {
            var edit = new FormsEditText(Context);
            edit.TextChanged += (sender, e) => ((IElementController)Element)?.SetValueFromRenderer(Editor.TextProperty, edit.Text);
            return edit;
        }

        internal override void CopyValues(string p)
        {
            NativeValues.Text(Control, p, Editor.TextProperty, Element.Text, Editor.TextColorProperty, Element.TextColor, Editor.FontSizeProperty, Element.FontSize);
            if (NativeValues.Changed(p, Editor.PlaceholderProperty))
                Control.Hint = Element.Placeholder;
        }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer() { }
        public DatePickerRenderer(Context context) : base(context) { }

        // A tap opens the date picker dialog on the element's date; the date chosen becomes the element's.
        protected override EditText CreateNativeControl()
        {
            var edit = new EditText(Context) { Clickable = true };
            edit.Click += (sender, e) =>
            {
                var date = Element.Date;
                // The dialog here ignores the element's MinimumDate and MaximumDate, unlike
                // Xamarin.Forms, which limits the dialog's date picker to them.
                new global::Android.App.DatePickerDialog(Context, (s, d) => ((IElementController)Element).SetValueFromRenderer(DatePicker.DateProperty, d.Date), date.Year, date.Month - 1, date.Day).Show();
            };
            return edit;
        }

        internal override void CopyValues(string p)
        {
            p = p == DatePicker.FormatProperty.PropertyName ? DatePicker.DateProperty.PropertyName : p;
            NativeValues.Text(Control, p, DatePicker.DateProperty, Element.Date.ToString(Element.Format), DatePicker.TextColorProperty, Element.TextColor, DatePicker.FontSizeProperty, Element.FontSize);
        }
    }

    public class ProgressBarRenderer : ViewRenderer<ProgressBar, AProgressBar>
    {
        public ProgressBarRenderer() { }
        public ProgressBarRenderer(Context context) : base(context) { }

        protected override AProgressBar CreateNativeControl() { return new AProgressBar(Context) { Indeterminate = false, Max = 10000 }; }

        internal override void CopyValues(string p)
        {
            if (NativeValues.Changed(p, ProgressBar.ProgressProperty))
                Control.Progress = (int)(Element.Progress * 10000);
        }
    }

    public class ActivityIndicatorRenderer : ViewRenderer<ActivityIndicator, AProgressBar>
    {
        public ActivityIndicatorRenderer() { }
        public ActivityIndicatorRenderer(Context context) : base(context) { }

        protected override AProgressBar CreateNativeControl() { return new AProgressBar(Context) { Indeterminate = true }; }

        internal override void CopyValues(string p)
        {
            if (NativeValues.Changed(p, ActivityIndicator.IsRunningProperty))
                Control.Visibility = Element.IsRunning ? ViewStates.Visible : ViewStates.Invisible;
        }
    }

    public class SliderRenderer : ViewRenderer<Slider, SeekBar>
    {
        public SliderRenderer() { }
        public SliderRenderer(Context context) : base(context) { }

        // A drag by the user sets the value: progress 0..1000 over the range.
        protected override SeekBar CreateNativeControl()
        {
            var seekBar = new SeekBar(Context) { Max = 1000 };
            seekBar.ProgressChanged += (sender, e) =>
            {
                if (e.FromUser && Element != null)
                    ((IElementController)Element).SetValueFromRenderer(Slider.ValueProperty, Element.Minimum + (Element.Maximum - Element.Minimum) * e.Progress / 1000.0);
            };
            return seekBar;
        }

        internal override void CopyValues(string p)
        {
            double range = Element.Maximum - Element.Minimum;
            if (NativeValues.Changed(p, Slider.ValueProperty, Slider.MinimumProperty, Slider.MaximumProperty))
                Control.Progress = range > 0 ? (int)((Element.Value - Element.Minimum) / range * 1000) : 0;
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer() { }
        public WebViewRenderer(Context context) : base(context) { }

        protected override AWebView CreateNativeControl() { return new AWebView(Context); }

        // The page finishes loading on a later turn of the loop, and the element hears it has navigated.
        internal override void CopyValues(string p)
        {
            var source = Element.Source;
            if (!NativeValues.Changed(p, WebView.SourceProperty))
                return;
            if (source is UrlWebViewSource url)
                Control.LoadUrl(url.Url);
            else if (source is HtmlWebViewSource html)
                Control.LoadDataWithBaseURL(html.BaseUrl ?? "file:///android_asset/", html.Html, "text/html", "UTF-8", null);
            else
                return;
            var element = Element;
            string address = Control.Url;
            // This stub always reports Success once the load is started. Xamarin.Forms sends
            // Navigating first, then reports Navigated from the web client when the page finishes
            // or fails.
            MainLoop.Post(() => element.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, address, WebNavigationResult.Success)));
        }
    }

    // The rows are the list's cells (Platform.GetRows order); a tap on a row taps its cell.
    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        public ListViewRenderer() { }
        public ListViewRenderer(Context context) : base(context) { }

        protected override AListView CreateNativeControl() { return new AListView(Context); }

        // A new element (null name): its rows' taps are heard.
        internal override void CopyValues(string p)
        {
            if (p == null)
                Control.ItemClick += (sender, e) =>
                {
                    var rows = Platform.GetRows(Element);
                    if (e.Position < 0 || e.Position >= rows.Count || rows[e.Position].Index < 0)
                        return;
                    var row = rows[e.Position];
                    if (Element.IsGroupingEnabled)
                        Element.NotifyRowTapped(row.Group, row.Index, row.Cell);
                    else
                        Element.NotifyRowTapped(row.Index, row.Cell);
                };
        }
    }

    /// <summary>
    /// This stub follows only IsVisible. Unlike Xamarin.Forms, it neither scrolls in answer to
    /// ScrollToAsync nor reports the scroll position back to the element.
    /// </summary>
    public class ScrollViewRenderer : AndroidX.Core.Widget.NestedScrollView, IVisualElementRenderer
    {
        public ScrollViewRenderer() : this(Forms.Context) { }
        public ScrollViewRenderer(Context context) : base(context) { }

        public VisualElement Element { get; private set; }
        public AView View { get { return this; } }

        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= HandlePropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += HandlePropertyChanged;
            OnElementChanged(new VisualElementChangedEventArgs(old, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { ElementChanged?.Invoke(this, e); }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
                Visibility = Element.IsVisible ? ViewStates.Visible : ViewStates.Invisible;
        }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e) { OnElementPropertyChanged(sender, e); }
    }

    public class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            return GetCellCore(item, convertView, parent, context);
        }

        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            return new FrameLayout(context);
        }
    }

    // The cell's view with the renderers of its elements.
    public class ViewCellRenderer : CellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            var container = new FrameLayout(context);
            var view = ((ViewCell)item).View;
            if (view != null)
                Platform.Render(view, container, context);
            return container;
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    /// <summary>
    /// The body is empty in this stub, so no toolbar, title or back arrow is shown and pushes and
    /// pops are not animated. Xamarin.Forms draws a toolbar with the current page's title.
    /// </summary>
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer() { }
        public NavigationPageRenderer(Context context) : base(context) { }
    }

    // A tap opens the list of items; the one chosen becomes the selection.
    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer() { }
        public PickerRenderer(Context context) : base(context) { }

        protected override EditText CreateNativeControl()
        {
            var edit = new EditText(Context) { Clickable = true };
            edit.Click += (sender, e) =>
            {
                var dialog = new AlertDialog(Context) { Title = Element.Title };
                for (int i = 0; i < Element.Items.Count; i++)
                {
                    int index = i;
                    dialog.AddChoice(Element.Items[i], () => ((IElementController)Element).SetValueFromRenderer(Picker.SelectedIndexProperty, index));
                }
                dialog.Show();
            };
            return edit;
        }

        internal override void CopyValues(string p)
        {
            p = p == Picker.SelectedItemProperty.PropertyName ? Picker.SelectedIndexProperty.PropertyName : p;
            string text = Element.SelectedIndex >= 0 && Element.SelectedIndex < Element.Items.Count ? Element.Items[Element.SelectedIndex] : null;
            NativeValues.Text(Control, p, Picker.SelectedIndexProperty, text, Picker.TextColorProperty, Element.TextColor, Picker.FontSizeProperty, Element.FontSize);
            if (NativeValues.Changed(p, Picker.TitleProperty))
                Control.Hint = Element.Title;
        }
    }
}
