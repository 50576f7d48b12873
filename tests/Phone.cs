using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using QR_Scanner;
using QR_Scanner.Models;
using QR_Scanner.ViewModels;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Phone
{
    // The app keeps its database under the local data folder: a new one for each run.
    [ModuleInitializer]
    internal static void UseNewDataFolder() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);

    // Starts the app as the example does, with the camera permission that the device has recorded.
    public static App Start(PermissionStatus camera)
    {
        Forms.Init();
        Permissions.CameraStatus = camera;
        var app = new App();
        Forms.LoadApplication(app);
        Forms.AcceptAlerts = false;
        return app;
    }

    public static void WaitUntil(Func<bool> done) => Xunit.Assert.True(SpinWait.SpinUntil(done, 5000));

    // Saves a scan, starts the app with the camera allowed and taps the scan's row in the history.
    public static (Shell, ItemDetailViewModel, Item) Open(string text, ZXing.BarcodeFormat format)
    {
        var item = new Item { Text = text, Timestamp = DateTime.Now.Ticks, BarcodeFormat = (int)format };
        using (var database = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Items.db3")))
        {
            database.CreateTable<Item>();
            database.Insert(item);
        }
        var shell = (Shell)Start(PermissionStatus.Granted).MainPage;
        var list = shell.CurrentPage.FindByName<ListView>("lstItems");
        Cell row = null;
        WaitUntil(() => (row = list.TemplatedItems.FirstOrDefault(cell => ((Item)cell.BindingContext).Id == item.Id)) != null);
        list.NotifyRowTapped(list.TemplatedItems.IndexOf(row), row);
        var details = (ItemDetailViewModel)shell.CurrentPage.BindingContext;
        WaitUntil(() => details.Type != null);
        return (shell, details, item);
    }
}
