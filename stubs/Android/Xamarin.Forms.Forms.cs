// Stand-in for the Android host (plain): Forms.Init sets the platform services Xamarin.Forms runs on (the main loop,
// timers, named sizes, the screen) and registers the [assembly: ExportRenderer] handlers and [assembly: Dependency]
// services of the loaded assemblies.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Android.Content.Context Context { get; private set; }
        public static bool IsInitialized { get; private set; }

        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            // Assemblies the app references but has not touched yet also hold renderers and services.
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
            {
                try { Assembly.Load(name); }
                catch (IOException) { }
            }
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo(activity.Resources.DisplayMetrics);
            // Always a phone here, unlike Xamarin.Forms on Android, which picks a tablet when the
            // smallest screen width is at least 600 dp.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            // Only renderers are registered here, unlike Xamarin.Forms, which also registers
            // exported cells, image source handlers and fonts.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        class AndroidDeviceInfo : DeviceInfo
        {
            readonly Android.Util.DisplayMetrics metrics;

            /// <summary>
            /// The orientation stays portrait in this stub, unlike Xamarin.Forms, which follows the
            /// configuration as it changes.
            /// </summary>
            public AndroidDeviceInfo(Android.Util.DisplayMetrics metrics) { this.metrics = metrics; CurrentOrientation = DeviceOrientation.Portrait; }

            public override Size PixelScreenSize { get { return new Size(metrics.WidthPixels, metrics.HeightPixels); } }
            public override Size ScaledScreenSize { get { return new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density); } }
            public override double ScalingFactor { get { return metrics.Density; } }
        }

        // Animations tick every 16 ms on the main loop while Forms wants them.
        class LoopTicker : Ticker
        {
            int run;

            protected override void EnableTimer() { Tick(++run); }
            protected override void DisableTimer() { run++; }

            void Tick(int current)
            {
                MainLoop.Post(() =>
                {
                    if (current != run)
                        return;
                    SendSignals();
                    Tick(current);
                }, 16);
            }
        }

        class AndroidPlatformServices : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired { get { return !MainLoop.IsMainThread; } }
            public string RuntimePlatform { get { return Device.Android; } }
            /// <summary>
            /// Always light here, unlike Xamarin.Forms on Android, which reads the device's night
            /// mode.
            /// </summary>
            public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }

            public void BeginInvokeOnMainThread(Action action) { MainLoop.Post(action); }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                MainLoop.Post(() =>
                {
                    if (callback())
                        StartTimer(interval, callback);
                }, (long)interval.TotalMilliseconds);
            }

            public Ticker CreateTicker() { return new LoopTicker(); }
            public Assembly[] GetAssemblies() { return AppDomain.CurrentDomain.GetAssemblies(); }
            public string GetHash(string input) { return GetMD5Hash(input); }

            public string GetMD5Hash(string input)
            {
                var hex = new StringBuilder();
                foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(input)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }

            // One text size in dp for every named size: no XAML of the app names one.
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { return 14; }

            /// <summary>
            /// Every name gives Color.Default here, unlike Xamarin.Forms on Android, which looks
            /// the name up among the Android colour resources.
            /// </summary>
            public Color GetNamedColor(string name) { return Color.Default; }

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
            }

            /// <summary>
            /// A folder under the temp path, unlike Xamarin.Forms, which uses the application's
            /// isolated storage.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() { return new FolderStore(Path.Combine(Path.GetTempPath(), "forms-store")); }

            // Another app would open it: the host tells.
            public void OpenUriAction(Uri uri) { Console.WriteLine("[android] open " + uri); }

            public void QuitApplication() { (Context as Android.App.Activity)?.Finish(); }

            // A text's size from its length and font size (the host draws no glyphs).
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                string text = null;
                double fontSize = 14, minHeight = 0;
                switch (view)
                {
                    case Label l: text = l.FormattedText?.ToString() ?? l.Text; fontSize = l.FontSize; break;
                    case Button b: text = b.Text; fontSize = b.FontSize; minHeight = 48; break;
                    case Entry e: text = string.IsNullOrEmpty(e.Text) ? e.Placeholder : e.Text; fontSize = e.FontSize; minHeight = 48; break;
                    case Editor ed: text = ed.Text; fontSize = ed.FontSize; minHeight = 48; break;
                    case Picker p: text = p.SelectedItem?.ToString() ?? p.Title; fontSize = p.FontSize; minHeight = 48; break;
                    case DatePicker d: text = d.Date.ToString(d.Format); fontSize = d.FontSize; minHeight = 48; break;
                    default: return new SizeRequest(new Size(40, 40));
                }
                double width = (text ?? "").Length * fontSize * 0.55;
                double lines = 1;
                if (!double.IsInfinity(widthConstraint) && width > widthConstraint && widthConstraint > 0)
                {
                    lines = Math.Ceiling(width / widthConstraint);
                    width = widthConstraint;
                }
                return new SizeRequest(new Size(width, Math.Max(minHeight, lines * fontSize * 1.3)));
            }
        }

        // Application reads the platform's resources (its device styles) when it is created: the app names none.
        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() { return new ResourceDictionary(); }
        }

        class FolderStore : IIsolatedStorageFile
        {
            readonly string root;

            public FolderStore(string root) { this.root = root; Directory.CreateDirectory(root); }

            string Full(string path) { return Path.Combine(root, path); }

            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) { return Task.FromResult(Directory.Exists(Full(path))); }
            public Task<bool> GetFileExistsAsync(string path) { return Task.FromResult(File.Exists(Full(path))); }
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) { return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path)))); }
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) { return OpenFileAsync(path, mode, access, FileShare.Read); }
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) { return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share)); }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}
