// The Launcher (host stand-in): does Android's part for the app on this machine. It creates the application context and
// MainActivity, runs its lifecycle and the main thread's loop, and is the phone's screen and finger: after each step it
// prints the page shown (elements with a renderer from the renderer's native control), numbering what can be tapped or
// typed into, and reads commands from standard input: tap N, type N text, pick N index, back, home (the user leaves the
// app; the next command brings it back), lowmemory (the system runs low on memory), quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.OS;
using EditText = Android.Widget.EditText;
using SeekBar = Android.Widget.SeekBar;
using TextView = Android.Widget.TextView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

namespace Launcher
{
    public static class Program
    {
        // What each number on the screen does when tapped, typed into or picked.
        class Target
        {
            public Action Tap;
            public Action<string> Type;
            public Action<string> Pick;
        }

        static readonly List<Target> targets = new List<Target>();
        static readonly StringBuilder screen = new StringBuilder();

        public static int Main(string[] args)
        {
            // The replacement server (stubs/Server) runs beside the app, on 127.0.0.1 and a free port; its address goes to the
            // app through LORVELOR_BASE_URL. When that setting is given already, the app uses the server it names.
            string activityType = args.Length > 0 ? args[0] : "FormsApp.Droid.MainActivity, FormsApp";
            Microsoft.AspNetCore.Builder.WebApplication server = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LORVELOR_BASE_URL")))
            {
                server = Server.ReplacementServer.Start();
                Environment.SetEnvironmentVariable("LORVELOR_BASE_URL", server.Urls.First());
            }
            try
            {
                Android.App.Application.Context = new Android.App.Application();
                var activity = (FormsAppCompatActivity)Activator.CreateInstance(Type.GetType(activityType, true));
                // Only the create and resume steps are called at start, with no saved state;
                // Android also runs onStart between onCreate and onResume.
                MainLoop.Run(() => { activity.PerformCreate(null); activity.PerformResume(); });
                // The screen keeps living while the user thinks: the loop runs on, and a changed screen is printed again.
                string shown = null;
                bool paused = false;
                System.Threading.Tasks.Task<string> input = null;
                while (true)
                {
                    MainLoop.RunUntilIdle();
                    if (activity.IsFinishing)
                        return 0;
                    string now = paused ? "(the app is in the background)\n" : Print(activity);
                    if (now != shown)
                    {
                        Console.Write(now);
                        Console.Write("> ");
                        shown = now;
                    }
                    input = input ?? System.Threading.Tasks.Task.Run(Console.ReadLine);
                    if (!MainLoop.RunUntil(() => input.IsCompleted, 500))
                        continue;
                    string line = input.Result;
                    input = null;
                    shown = null;
                    if (line == null || line.Trim() == "quit")
                    {
                        // Quitting only pauses the activity here; on Android an activity that
                        // finishes is also stopped and destroyed.
                        if (!paused)
                            MainLoop.Run(activity.PerformPause);
                        return 0;
                    }
                    // Coming back from home runs only the resume step, and leaving runs only the
                    // user-leaving step; Android also pauses and stops the activity when the user
                    // leaves, and restarts and starts it before onResume.
                    if (paused)
                        MainLoop.Run(activity.PerformResume);
                    paused = line.Trim() == "home";
                    if (paused)
                        MainLoop.Run(activity.PerformUserLeaving);
                    else
                        MainLoop.Run(() => Do(activity, line.Trim()));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The app stopped: " + e);
                return 1;
            }
            finally
            {
                server?.StopAsync().Wait();
            }
        }

        static void Do(FormsAppCompatActivity activity, string line)
        {
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            if (words[0] == "back")
            {
                if (Dialog.Top != null)
                    Dialog.Top.Cancel();
                else
                    activity.OnBackPressed();
                return;
            }
            if (words[0] == "lowmemory")
            {
                activity.OnLowMemory();
                return;
            }
            Target target = words.Length > 1 && int.TryParse(words[1], out int n) && n >= 1 && n <= targets.Count ? targets[n - 1] : null;
            string text = words.Length > 2 ? words[2] : "";
            Action done = words[0] == "tap" ? target?.Tap
                : words[0] == "type" && target?.Type != null ? () => target.Type(text)
                : words[0] == "pick" && target?.Pick != null ? () => target.Pick(text)
                : null;
            if (done == null)
                Console.WriteLine("? commands: tap N, type N text, pick N index, back, home, lowmemory, quit");
            else
                done();
        }

        static string Print(FormsAppCompatActivity activity)
        {
            targets.Clear();
            screen.Clear();
            if (Dialog.Top is AlertDialog dialog)
            {
                Line(0, "== " + (dialog.Title ?? "") + " ==");
                if (!string.IsNullOrEmpty(dialog.Message))
                    Line(0, dialog.Message);
                for (int i = 0; i < dialog.Choices.Count; i++)
                {
                    int index = i;
                    Line(0, Number(new Target { Tap = () => dialog.Choose(index) }) + "[ " + dialog.Choices[i] + " ]");
                }
                return screen.ToString();
            }
            // Any other dialog on the screen is the app's progress indicator.
            if (Dialog.Top != null)
                Line(0, "(busy)");
            var page = activity.CurrentPage;
            if (page == null)
                return "(nothing on the screen)\n";
            Line(0, "== " + page.Title + " ==");
            for (Element parent = page.Parent; parent is Page container; parent = parent.Parent)
            {
                if (container is TabbedPage tabs)
                    foreach (var tab in tabs.Children)
                        Line(0, Number(new Target { Tap = () => tabs.CurrentPage = tab }) + "(tab) " + tab.Title + (tab == tabs.CurrentPage ? " *" : ""));
                if (container is FlyoutPage flyout)
                {
                    Line(0, Number(new Target { Tap = () => flyout.IsPresented = !flyout.IsPresented }) + "(menu)");
                    if (flyout.IsPresented)
                        Show(flyout.Flyout, 1);
                }
            }
            foreach (var item in page.ToolbarItems)
                Line(0, Number(new Target { Tap = () => ((IMenuItemController)item).Activate() }) + "(toolbar) " + item.Text);
            Show(page, 0);
            return screen.ToString();
        }

        static void Show(Element element, int indent)
        {
            var visual = element as VisualElement;
            if (visual != null && !visual.IsVisible)
                return;
            var renderer = visual == null ? null : Platform.GetRenderer(visual);
            var native = renderer?.GetType().GetProperty("Control")?.GetValue(renderer) as AView;
            var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            string mark = tap == null ? "" : Number(new Target { Tap = () => tap.SendTapped((View)element) });
            if (element is ListView list)
            {
                ShowRows(list, native as Android.Widget.ListView, indent);
                return;
            }
            string text = native != null ? Native(native, element) : FormsText(element);
            if (text != null)
                Line(indent, mark + text);
            else if (mark != "")
                Line(indent, mark + "(tap)");
            if (!(element is Page) || element is ContentPage)
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Show(child, indent + (text != null || mark != "" ? 1 : 0));
        }

        // What the renderer's native control shows.
        static string Native(AView native, Element element)
        {
            if (native.Visibility != Android.Views.ViewStates.Visible)
                return null;
            switch (native)
            {
                case EditText edit:
                    return Number(new Target
                    {
                        Tap = () => edit.PerformClick(),
                        Type = s => { edit.Text = s; (element as Entry)?.SendCompleted(); },
                        Pick = s => Pick(element, s)
                    }) + "<" + (edit.Text.Length > 0 ? edit.Text : "(" + edit.Hint + ")") + ">";
                case Android.Widget.Button button:
                    return Number(new Target { Tap = () => { if (button.Enabled) button.PerformClick(); } }) + "[ " + button.Text + " ]";
                case TextView label:
                    return label.Text;
                case SeekBar seek:
                    return Number(new Target { Pick = s => { if (int.TryParse(s, out int p)) seek.TouchTo(p); } }) + "(slider " + seek.Progress + "/" + seek.Max + ")";
                case Android.Widget.ProgressBar bar:
                    return bar.Indeterminate ? "(busy)" : "(progress " + bar.Progress * 100 / Math.Max(1, bar.Max) + "%)";
                case Android.Webkit.WebView web:
                    return web.Document != null ? Untag(web.Document) : "(web " + web.Url + ")";
                default:
                    return FormsText(element);
            }
        }

        // What a Forms element with no renderer shows.
        static string FormsText(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.FormattedText?.ToString() ?? label.Text;
                case Button button:
                    return Number(new Target { Tap = () => { if (button.IsEnabled) button.SendClicked(); } }) + "[ " + button.Text + " ]";
                case ImageButton image:
                    return Number(new Target { Tap = () => { if (image.IsEnabled) image.SendClicked(); } }) + "[" + Name(image.Source) + "]";
                case Entry entry:
                    return Number(new Target { Type = s => { entry.Text = s; entry.SendCompleted(); } }) + "<" + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")" : entry.IsPassword ? "***" : entry.Text) + ">";
                case Editor editor:
                    return Number(new Target { Type = s => editor.Text = s }) + "<" + (string.IsNullOrEmpty(editor.Text) ? "(" + editor.Placeholder + ")" : editor.Text) + ">";
                case SearchBar search:
                    return Number(new Target { Type = s => { search.Text = s; search.OnSearchButtonPressed(); } }) + "<" + (string.IsNullOrEmpty(search.Text) ? "(" + search.Placeholder + ")" : search.Text) + ">";
                case Picker picker:
                    return Number(new Target { Pick = s => Pick(picker, s) }) + picker.Title + ": " + picker.SelectedItem + " (" + string.Join(" | ", picker.Items.Select((item, i) => i + " " + item)) + ")";
                case DatePicker date:
                    return Number(new Target { Pick = s => Pick(date, s) }) + date.Date.ToString(date.Format);
                case Switch toggle:
                    return Number(new Target { Tap = () => toggle.IsToggled = !toggle.IsToggled }) + (toggle.IsToggled ? "[x]" : "[ ]");
                case CheckBox check:
                    return Number(new Target { Tap = () => check.IsChecked = !check.IsChecked }) + (check.IsChecked ? "[x]" : "[ ]");
                case Slider slider:
                    return Number(new Target { Pick = s => { if (double.TryParse(s, out double v)) slider.Value = v; } }) + "(slider " + slider.Value + ")";
                case Image image:
                    return "(image " + Name(image.Source) + ")";
                case WebView web:
                    return web.Source is HtmlWebViewSource html ? Untag(html.Html) : "(web " + (web.Source as UrlWebViewSource)?.Url + ")";
                case ActivityIndicator busy:
                    return busy.IsRunning ? "(busy)" : null;
                case ProgressBar bar:
                    return "(progress " + (int)(bar.Progress * 100) + "%)";
                case Xamarin.Forms.GoogleMaps.Map map:
                    return "(map, " + map.Polylines.Count + " lines; pins: " + string.Join(", ", map.Pins.Select(pin => pin.Label)) + ")";
                default:
                    return null;
            }
        }

        static void ShowRows(ListView list, Android.Widget.ListView native, int indent)
        {
            var rows = Platform.GetRows(list);
            for (int position = 0; position < rows.Count; position++)
            {
                var row = rows[position];
                int at = position;
                string mark = row.Index < 0 ? "-- " : Number(new Target
                {
                    Tap = () =>
                    {
                        if (native != null)
                            native.PerformItemClick(native.GetChildAt(at), at, at);
                        else if (list.IsGroupingEnabled)
                            list.NotifyRowTapped(row.Group, row.Index, row.Cell);
                        else
                            list.NotifyRowTapped(row.Index, row.Cell);
                    }
                });
                switch (row.Cell)
                {
                    case TextCell cell:
                        Line(indent, mark + cell.Text + (string.IsNullOrEmpty(cell.Detail) ? "" : " / " + cell.Detail) + (cell is ImageCell image ? " (image " + Name(image.ImageSource) + ")" : ""));
                        break;
                    case ViewCell cell:
                        Line(indent, mark + "(row)");
                        if (cell.View != null)
                            Show(cell.View, indent + 1);
                        break;
                    default:
                        Line(indent, mark + row.Cell?.GetType().Name);
                        break;
                }
            }
        }

        static void Pick(Element element, string value)
        {
            if (element is Picker picker && int.TryParse(value, out int index) && index >= -1 && index < picker.Items.Count)
                picker.SelectedIndex = index;
            else if (element is DatePicker date && DateTime.TryParse(value, out DateTime day))
                date.Date = day;
        }

        static string Name(ImageSource source)
        {
            return source is FileImageSource file ? file.File : source is UriImageSource uri ? uri.Uri?.ToString() : "image";
        }

        static string Untag(string html)
        {
            string text = Regex.Replace(html ?? "", "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " "));
            return Regex.Replace(text, "\\s+", " ").Trim();
        }

        static string Number(Target target)
        {
            targets.Add(target);
            return "[" + targets.Count + "] ";
        }

        static void Line(int indent, string text)
        {
            screen.Append(' ', indent * 2).Append(text).Append('\n');
        }
    }
}
