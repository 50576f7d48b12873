// Stand-in for Xamarin.Forms' Android platform, with no screen: pages get Appearing, alerts are printed.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static bool initialized;

        // Whether the user presses an alert's accept button.
        public static bool AcceptAlerts;
        public static AlertArguments LastAlert;

        public static void Init()
        {
            if (initialized)
                return;
            initialized = true;
            // Android loads every assembly of the app at start.
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                try { Assembly.LoadFrom(file); } catch (BadImageFormatException) { }
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), Page.AlertSignalName, (page, alert) =>
            {
                LastAlert = alert;
                var accept = AcceptAlerts && alert.Accept != null;
                Console.WriteLine($"Alert \"{alert.Title}\": {alert.Message} [{(accept ? alert.Accept : alert.Cancel)}]");
                alert.SetResult(accept);
            });
        }

        public static void LoadApplication(Application application)
        {
            Essentials.Platform.CurrentActivity = new Android.App.Activity();
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(application.MainPage);
            };
            Show(application.MainPage);
        }

        static void Show(Page page)
        {
            page.IsPlatformEnabled = true;
            page.SendAppearing();
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // No screen: one text size, and nothing that draws.
    class PlatformServices : IPlatformServices
    {
        static Exception NoScreen => new NotSupportedException();
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// This is always Light here, whereas on Android it follows the device's theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// The action runs at once on the calling thread, whereas Xamarin.Forms on Android posts it
        /// to the UI thread to run later.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Every named size is 14 here, whatever size is asked for, whereas on Android it depends
        /// on the NamedSize given.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Ticker CreateTicker() => throw NoScreen;
        public string GetHash(string input) => throw NoScreen;
        public string GetMD5Hash(string input) => throw NoScreen;
        public Color GetNamedColor(string name) => throw NoScreen;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw NoScreen;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw NoScreen;
        public IIsolatedStorageFile GetUserStoreForApplication() => throw NoScreen;
        public void OpenUriAction(Uri uri) => throw NoScreen;
        public void QuitApplication() => throw NoScreen;
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw NoScreen;
    }
}
