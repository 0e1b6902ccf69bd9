// Part of the phone stand-in: the host's side of Xamarin.Forms (platform services, main thread, clock, ticker, system resources).
using System;
using System.Collections.Concurrent;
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

namespace SolsaNo.Phone
{
    /// <summary>
    /// The phone's main thread: a queue of work the driver runs between commands, with a clock that only
    /// moves when the driver says (timers fire as it advances).
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly System.Collections.Generic.List<(TimeSpan due, TimeSpan interval, Func<bool> callback)> timers =
            new System.Collections.Generic.List<(TimeSpan, TimeSpan, Func<bool>)>();
        public TimeSpan Now { get; private set; }
        public Thread Thread { get; } = Thread.CurrentThread;
        public static MainLoop Current { get; private set; }

        public MainLoop()
        {
            Current = this;
            SetSynchronizationContext(this);
        }

        /// <summary>
        /// Unlike the base SynchronizationContext, which hands posted work to the thread pool, this
        /// queues it; it runs only when RunUntilIdle, RunUntil or Advance drains the queue.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread)
                d(state);
            else
            {
                using var done = new ManualResetEventSlim();
                queue.Add(() => { d(state); done.Set(); });
                done.Wait();
            }
        }

        public void Invoke(Action action) => queue.Add(action);

        public void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (timers)
                timers.Add((Now + interval, interval, callback));
        }

        /// <summary>
        /// Runs queued work until none has come for <paramref name="quiet"/>, or <paramref name="limit"/> has passed.
        /// </summary>
        public void RunUntilIdle(TimeSpan quiet, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (DateTime.UtcNow < end)
            {
                var wait = end - DateTime.UtcNow;
                if (!queue.TryTake(out var action, wait < quiet ? wait : quiet))
                    return;
                Run(action);
            }
        }

        /// <summary>
        /// Runs queued work until <paramref name="done"/> holds; false when <paramref name="limit"/> passed first.
        /// </summary>
        public bool RunUntil(Func<bool> done, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (!done())
            {
                if (DateTime.UtcNow >= end)
                    return false;
                if (queue.TryTake(out var action, TimeSpan.FromMilliseconds(20)))
                    Run(action);
            }
            return true;
        }

        /// <summary>
        /// Moves the clock on, firing the timers that fall due.
        /// </summary>
        public void Advance(TimeSpan span)
        {
            var target = Now + span;
            while (true)
            {
                (TimeSpan due, TimeSpan interval, Func<bool> callback) next;
                lock (timers)
                {
                    var due = timers.Where(t => t.due <= target).OrderBy(t => t.due).ToList();
                    if (due.Count == 0)
                        break;
                    next = due[0];
                    timers.Remove(next);
                }
                Now = next.due;
                if (next.callback())
                    AddTimer(next.interval, next.callback);
                RunUntilIdle(TimeSpan.FromMilliseconds(50), TimeSpan.FromSeconds(5));
            }
            Now = target;
        }

        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine($"! {e.GetType().Name}: {e.Message}");
            }
        }
    }

    public class PhonePlatformServices : IPlatformServices
    {
        /// <summary>
        /// Always false, where Android answers true off the main thread; BeginInvokeOnMainThread
        /// below checks the thread itself.
        /// </summary>
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Fixed at Light whatever the system theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            var loop = MainLoop.Current;
            if (loop == null || Thread.CurrentThread == loop.Thread)
                action();
            else
                loop.Invoke(action);
        }

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 16;
            }
        }

        /// <summary>
        /// Every named color gives Color.Default.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using var client = new HttpClient();
            return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore();

        /// <summary>
        /// Prints the address instead of opening a browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[browser] {uri}");

        /// <summary>
        /// Timers fire only as Advance moves the simulated clock, and are dropped when no MainLoop
        /// exists.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            if (MainLoop.Current != null)
                MainLoop.Current.AddTimer(interval, callback);
        }

        /// <summary>
        /// Only prints; the app is not closed.
        /// </summary>
        public void QuitApplication() => Console.WriteLine("[app] quit");

        /// <summary>
        /// The size is the constraint capped at 100 by 20, not a measured native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 20)));
    }

    /// <summary>
    /// The app's own store (Forms keeps its image cache there): a folder in the phone's data folder.
    /// </summary>
    class AppStore : IIsolatedStorageFile
    {
        static string Full(string path) => Path.Combine(Standins.DeviceStorage.DataPath, "isolated", path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    /// <summary>
    /// Animations run to their end at once: the phone has no frames to show.
    /// </summary>
    class PhoneTicker : Ticker
    {
        bool enabled;

        protected override void EnableTimer()
        {
            enabled = true;
            Device.BeginInvokeOnMainThread(Tick);
        }

        protected override void DisableTimer() => enabled = false;

        void Tick()
        {
            for (var i = 0; enabled && i < 100; i++)
                SendSignals(100000);
        }
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// A fixed 720 by 1280 screen at scaling factor 2, whatever machine runs the stub.
        /// </summary>
        public override Size PixelScreenSize => new Size(720, 1280);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 2;
    }

    class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var name in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                resources[name] = new Style(typeof(Label));
            return resources;
        }
    }

    public static class PhonePlatform
    {
        static bool initialized;

        /// <summary>
        /// What Forms.Init does on a phone: the platform services, the screen, the idiom, system resources.
        /// </summary>
        public static void Init()
        {
            if (initialized)
                return;
            initialized = true;
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
        }
    }
}
