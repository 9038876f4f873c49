// Stand-in for the phone's Xamarin.Forms platform (no Android or iOS platform is served here).
// It gives Forms one main thread with a dispatcher and its SynchronizationContext, a Ticker on a
// timer, StartTimer, named sizes, device info and system resources; Device.OpenUri and alerts are
// printed on the console, and alerts are answered with their accept button. The culture is es-DO.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    public static class Phone
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static Thread mainThread;
        static int pending, timers, requests, handlers;
        static long lastWork;

        public static string Platform { get; private set; }
        public static bool Animating { get; internal set; }
        public static bool Spinning { get; private set; }
        /// <summary>What the phone showed outside the page: alerts, opened addresses, crashes.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static void Start(string platform)
        {
            Platform = platform;
            if (mainThread != null)
                return;
            var culture = new CultureInfo("es-DO");
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
            mainThread.Start();
            Device.PlatformServices = new Services();
            Device.Info = new Info();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            MessagingCenter.Subscribe<Page, AlertArguments>(queue, Page.AlertSignalName, (page, alert) =>
            {
                // Each alert is printed and answered at once, true when it has an accept button. A
                // phone shows a dialog and waits for the user.
                Show($"[alerta] {alert.Title}: {alert.Message} [{alert.Accept ?? alert.Cancel}]");
                alert.SetResult(alert.Accept != null);
            });
        }

        internal static void Show(string text)
        {
            lock (Shown)
                Shown.Add(text);
            Console.WriteLine(text);
        }

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        public static void Post(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        /// <summary>Runs on the main thread and waits for the result.</summary>
        public static T Run<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>Waits until nothing has run on the main thread for quietMs, no spinner shows, and no async handler, animation, timer or web request is under way.</summary>
        public static void WaitIdle(int quietMs = 600, int maxMs = 30000)
        {
            var end = clock.ElapsedMilliseconds + maxMs;
            while (clock.ElapsedMilliseconds < end)
            {
                Thread.Sleep(20);
                if (Volatile.Read(ref pending) == 0 && !Animating && !Spinning && Volatile.Read(ref timers) == 0 && Volatile.Read(ref requests) == 0 && Volatile.Read(ref handlers) == 0
                    && clock.ElapsedMilliseconds - Interlocked.Read(ref lastWork) >= quietMs)
                    return;
            }
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    var main = Application.Current?.MainPage;
                    if (queue.Count == 0 && main != null)
                        Spinning = new[] { main }.Concat(main.Navigation.ModalStack).Count(EnablePages) > 0;
                }
                catch (Exception e)
                {
                    Show("[fallo] " + e);
                }
                Interlocked.Exchange(ref lastWork, clock.ElapsedMilliseconds);
                Interlocked.Decrement(ref pending);
            }
        }

        /// <summary>The pages that a phone would show get their platform, so alerts and layout run; true while one shows a spinner.</summary>
        static bool EnablePages(Page page)
        {
            page.IsPlatformEnabled = true;
            var spinning = false;
            foreach (var element in page.Descendants())
                if (element is Page child)
                    child.IsPlatformEnabled = true;
                else if (element is ActivityIndicator indicator && indicator.IsRunning)
                    spinning = true;
            return spinning;
        }

        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));

            /// <summary>An async void method (the app's handlers) starts or ends on the main thread.</summary>
            public override void OperationStarted() => Interlocked.Increment(ref handlers);
            public override void OperationCompleted() => Interlocked.Decrement(ref handlers);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                    d(state);
                else
                    Run(() => d(state));
            }
        }

        class Services : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired => !IsMainThread;
            /// <summary>
            /// Always light, whatever theme the device is set to.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Platform;

            public void BeginInvokeOnMainThread(Action action) => Post(action);
            public Ticker CreateTicker() => new TimerTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            /// <summary>
            /// targetElementType and useOldSizes are ignored, so every element type gets the same
            /// size. Real platforms size per element type and per platform.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: case NamedSize.Caption: return 12;
                    case NamedSize.Medium: case NamedSize.Body: case NamedSize.Subtitle: return 16;
                    case NamedSize.Large: case NamedSize.Title: return 20;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => new Storage();
            /// <summary>
            /// Only prints the address. Nothing is opened, and the app stays in front, unlike on a
            /// phone.
            /// </summary>
            public void OpenUriAction(Uri uri) => Show("[abre] " + uri);
            public void QuitApplication() => Show("[cierra la app]");

            /// <summary>
            /// Every view measures 100 by 20 whatever its content and whatever the constraints. A
            /// real platform measures the native control.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(100, 20));

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Interlocked.Increment(ref timers);
                Timer timer = null;
                timer = new Timer(_ => Post(() =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                    {
                        timer.Dispose();
                        Interlocked.Decrement(ref timers);
                    }
                }), null, interval, Timeout.InfiniteTimeSpan);
            }
        }

        class TimerTicker : Ticker
        {
            Timer timer;

            protected override void EnableTimer()
            {
                Animating = true;
                timer = new Timer(_ => Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                Animating = false;
            }
        }

        /// <summary>Counts the web requests under way, from the events that HttpClient sends.</summary>
        class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, name => true);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref requests);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref requests);
            }

            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }

        /// <summary>The app's own storage (Forms keeps its image cache there): a folder under the temporary one.</summary>
        class Storage : IIsolatedStorageFile
        {
            static readonly string root = Directory.CreateTempSubdirectory("phone-storage").FullName;

            static string Full(string path) => Path.Combine(root, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        class Info : DeviceInfo
        {
            /// <summary>
            /// A fixed 1080 by 1920 screen at scale 3, not read from any device.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary, so the system style keys behind Device.Styles find no platform
            /// values. Android and iOS supply them.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
