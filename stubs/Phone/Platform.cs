// Stand-in for the phone's platform (Android/iOS and Xamarin.Forms' platform renderers), which
// can't be had here: the services Xamarin.Forms asks of a platform, a single-threaded main thread
// that is pumped by hand, Application.Properties kept in a file in TELNENO_HOME, and the app's own
// per-platform services (IProgressInterface, IDevice, IIpAddressManager). Nothing is rendered.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TelneNo;
using TelneNo.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>The main thread: work posted to it runs only while the phone pumps it.</summary>
    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        public readonly int ThreadId = Environment.CurrentManagedThreadId;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == ThreadId)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } finally { done.Set(); } }, null);
                done.Wait();
            }
        }

        /// <summary>Runs one piece of posted work, waiting up to <paramref name="wait"/> for it.</summary>
        public bool RunOne(TimeSpan wait)
        {
            if (!queue.TryTake(out var work, wait))
            {
                return false;
            }
            try
            {
                work.Item1(work.Item2);
            }
            catch (Exception ex)
            {
                // An exception that escapes an async void handler lands here; the phone goes on.
                Console.WriteLine("Exception: " + ex.GetBaseException().Message);
            }
            return true;
        }
    }

    public sealed class PhonePlatform : IPlatformServices
    {
        readonly MainThread main;
        readonly AppStore store;

        public PhonePlatform(MainThread main, string home)
        {
            this.main = main;
            store = new AppStore(Path.Combine(home, "store"));
        }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != main.ThreadId;

        /// <summary>
        /// This stub always reports Android, whatever the host runs on, while a device reports its
        /// own platform.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// This stub is fixed to Light, while a device reports the theme its user has chosen.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => main.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        /// <summary>
        /// Every view measures 100 by 20 in this stub, while a real platform measures the native
        /// control, so sizes here don't follow content.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => store;

        /// <summary>
        /// This stub only prints the link, while a device would open it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("Open: " + uri);

        public void QuitApplication()
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            // Callbacks run only while the main thread is pumped, so a timer that is due waits for
            // the next pump; the timer is disposed once the callback returns false.
            timer = new Timer(_ => main.Post(__ =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }, null), null, interval, interval);
        }
    }

    /// <summary>Animations finish at once: there is no screen to draw them on.</summary>
    sealed class PhoneTicker : Ticker
    {
        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    /// <summary>The app's own storage (Xamarin.Forms keeps its image cache there): a folder in TELNENO_HOME.</summary>
    sealed class AppStore : IIsolatedStorageFile
    {
        readonly string root;

        public AppStore(string root)
        {
            this.root = root;
        }

        string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties in TELNENO_HOME/properties.json, each value with its type.</summary>
    sealed class PropertiesStore : IDeserializer
    {
        readonly string path;

        public PropertiesStore(string home)
        {
            path = Path.Combine(home, "properties.json");
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(path))
            {
                // Each value was saved as a pair of type name and invariant text, and it is
                // rebuilt with Convert.ChangeType, so only types that convert from a string come
                // back. On a device, Xamarin.Forms keeps Properties in the app's own storage
                // instead.
                var saved = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(File.ReadAllText(path));
                foreach (var entry in saved)
                {
                    properties[entry.Key] = entry.Value[1] == null ? null : Convert.ChangeType(entry.Value[1], Type.GetType(entry.Value[0]), System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var saved = properties.ToDictionary(p => p.Key, p => new[]
            {
                (p.Value?.GetType() ?? typeof(string)).FullName,
                p.Value == null ? null : Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)
            });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(saved, Formatting.Indented));
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's progress dialog: printed, and tracked so the phone knows when the app is busy.</summary>
    public sealed class Progress : IProgressInterface
    {
        public bool IsShowing { get; private set; }

        public void Show(string title = "Loading")
        {
            IsShowing = true;
            Console.WriteLine(title + "...");
        }

        public void Hide()
        {
            IsShowing = false;
        }
    }

    sealed class PhoneDevice : IDevice
    {
        /// <summary>
        /// The machine name stands in for the device id, so every run on one host gives the same
        /// id.
        /// </summary>
        public string GetIdentifier() => Environment.MachineName;
    }

    sealed class IpAddressManager : IIpAddressManager
    {
        public string GetIpAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))?.ToString();
        }
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public static class PhoneSetup
    {
        /// <summary>
        /// Starts Xamarin.Forms on this stand-in platform and registers the app's platform services.
        /// Properties are kept in <paramref name="home"/>.
        /// </summary>
        public static Progress Start(MainThread main, string home)
        {
            SynchronizationContext.SetSynchronizationContext(main);
            Device.PlatformServices = new PhonePlatform(main, home);
            Device.Info = new PhoneDeviceInfo();
            var progress = new Progress();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesStore(home));
            DependencyService.RegisterSingleton<IProgressInterface>(progress);
            DependencyService.RegisterSingleton<IDevice>(new PhoneDevice());
            DependencyService.RegisterSingleton<IIpAddressManager>(new IpAddressManager());
            return progress;
        }
    }
}
