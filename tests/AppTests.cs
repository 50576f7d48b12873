/*
 * xUnit tests that drive the app through the stubs. Start runs Forms.Init, sets the recorded
 * camera status, loads the app and makes alerts answer with cancel. Open inserts a scan straight
 * into the app's database file, starts with permission granted, waits for the history row and taps
 * it. Tests run one at a time because they share static state: the permission fields,
 * AcceptAlerts, LastAlert, Browser.Opened, the database file and App.Database.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using QR_Scanner;
using QR_Scanner.Models;
using QR_Scanner.ViewModels;
using QR_Scanner.Views;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    /// <summary>
    /// This runs when the test assembly loads, before any test, so LocalApplicationData resolves to
    /// a fresh temporary folder and the database starts empty.
    /// </summary>
    [ModuleInitializer]
    internal static void UseNewDataFolder() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);

    // Starts the app as the example does.
    static App Start(PermissionStatus camera)
    {
        Forms.Init();
        // The status is set before LoadApplication sends the first Appearing, so the permission
        // page sees it when it first appears.
        Permissions.CameraStatus = camera;
        var app = new App();
        Forms.LoadApplication(app);
        // Each test starts with alerts answered by their cancel button.
        Forms.AcceptAlerts = false;
        return app;
    }

    static bool Overlay(Page gate) => gate.FindByName<Grid>("grdSpinner").IsVisible;

    /// <summary>
    /// Polls for up to five seconds for async work such as list loading and navigation, and fails
    /// the test on timeout.
    /// </summary>
    static void WaitUntil(Func<bool> done) => Assert.True(SpinWait.SpinUntil(done, 5000));

    // Saves a scan, starts the app and taps the scan in the history.
    static (ItemDetailViewModel, Item) Open(string text, BarcodeFormat format)
    {
        var item = new Item { Text = text, Timestamp = DateTime.Now.Ticks, BarcodeFormat = (int)format };
        // A separate synchronous connection writes to the same path that App.Database uses, and it
        // is closed before the app opens the file.
        using (var database = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Items.db3")))
        {
            database.CreateTable<Item>();
            // Insert fills item.Id with the new key, which is later used to find the row.
            database.Insert(item);
        }
        var shell = (Shell)Start(PermissionStatus.Granted).MainPage;
        var list = (ListView)((HistoryPage)shell.CurrentPage).Content;
        Cell row = null;
        // The list fills asynchronously in OnAppearing, so the test waits until a cell bound to
        // the inserted item appears.
        WaitUntil(() => (row = list.TemplatedItems.FirstOrDefault(cell => ((Item)cell.BindingContext).Id == item.Id)) != null);
        list.NotifyRowTapped(list.TemplatedItems.IndexOf(row), row);
        ItemDetailViewModel details = null;
        // Navigation and loading are async, so the test waits until the current page's view model
        // has a Type.
        WaitUntil(() => (details = shell.CurrentPage.BindingContext as ItemDetailViewModel)?.Type != null);
        return (details, item);
    }

    [Fact]
    public void StartShowsGateUnderCheckingOverlay()
    {
        Forms.Init();
        // Only Init runs here, not LoadApplication, so the page never appears and the overlay
        // keeps its initial true.
        Assert.True(Overlay(Assert.IsType<PreScanPage>(new App().MainPage)));
    }

    [Fact]
    public void CameraAllowedShellReplacesGate() => Assert.IsType<AppShell>(Start(PermissionStatus.Granted).MainPage);

    /// <summary>
    /// With the camera denied, the check ends with the overlay hidden.
    /// </summary>
    [Fact]
    public void CameraDeniedOverlayHides() => Assert.False(Overlay(Start(PermissionStatus.Denied).MainPage));

    [Fact]
    public void RequestShowsShellOnlyWhenAllowed()
    {
        var app = Start(PermissionStatus.Denied);
        var gate = app.MainPage;
        var model = (PreScanViewModel)gate.BindingContext;
        // UserAnswer is still Denied at this point. The stub permissions complete at once, so
        // Execute has finished its work when it returns.
        model.CmdEnable.Execute(null);
        Assert.Same(gate, app.MainPage);

        Permissions.UserAnswer = PermissionStatus.Granted;
        model.CmdEnable.Execute(null);
        Assert.IsType<AppShell>(app.MainPage);
        // The old gate page still shows the overlay that Enable turned back on.
        Assert.True(Overlay(gate));
    }

    [Fact]
    public void ExitFinishesTheActivity()
    {
        ((PreScanViewModel)Start(PermissionStatus.Denied).MainPage.BindingContext).CmdKillApp.Execute(null);
        // Only the stub's FinishAffinity sets IsFinishing, so this checks that the kill command
        // reached the activity.
        Assert.True(Platform.CurrentActivity.IsFinishing);
    }

    [Fact]
    public void TappedScanShowsItsDetails()
    {
        var (details, item) = Open("4006381333931", BarcodeFormat.EAN_13);
        // Description is the scan time in the current culture's "f" pattern, which gives a long
        // date and a short time.
        Assert.Equal(new DateTime(item.Timestamp).ToString("f"), details.Description);
        Assert.Equal(("EAN-13", "icon_barcode.png", true), (details.Type, details.Image, details.BarCodeLookupButtonVisible));

        // A non-numeric id and an id with no row both leave Text null.
        foreach (var id in new[] { "abc", "999999" })
        {
            Shell.Current.GoToAsync($"ItemDetailPage?ItemId={id}");
            Assert.Null(((ItemDetailViewModel)Shell.Current.CurrentPage.BindingContext).Text);
        }
    }

    [Fact]
    public void DeleteRemovesScanOnlyWhenConfirmed()
    {
        var (details, item) = Open("delete me", BarcodeFormat.QR_CODE);
        details.CmdDeleteThisItem.Execute(null);
        Assert.Equal("Delete Item", Forms.LastAlert.Title);
        // The confirmation was cancelled, so the page stays during the half second waited.
        Assert.False(SpinWait.SpinUntil(() => Shell.Current.CurrentPage is HistoryPage, 500));

        Forms.AcceptAlerts = true;
        details.CmdDeleteThisItem.Execute(null);
        // Once confirmed, the app returns to history, whose reload no longer lists the item.
        WaitUntil(() => Shell.Current.CurrentPage is HistoryPage page
            && ((ListView)page.Content).ItemsSource.Cast<Item>().All(i => i.Id != item.Id));
    }

    [Fact]
    public void OpenWebsiteOpensOnlyUrls()
    {
        var details = Open("https://example.com/menu", BarcodeFormat.QR_CODE).Item1;
        Forms.AcceptAlerts = true;
        details.CmdLaunchURL.Execute(null);
        Assert.Equal("https://example.com/menu", Browser.Opened[^1]);

        details.Text = "no link";
        details.CmdLaunchURL.Execute(null);
        // Text that is not a link raises the Unknown Text alert, and the browser is not opened.
        Assert.Equal("Unknown Text", Forms.LastAlert.Title);
        Assert.DoesNotContain("no link", Browser.Opened);
    }

    [Fact]
    public void BarcodeLookupOpensOnlyWhenLaunched()
    {
        var details = Open("0123456789012", BarcodeFormat.UPC_A).Item1;
        var opened = Browser.Opened.Count;
        details.CmdLaunchBarCodeLookup.Execute(null);
        // With the alert cancelled, nothing is opened.
        Assert.Equal(opened, Browser.Opened.Count);

        Forms.AcceptAlerts = true;
        details.CmdLaunchBarCodeLookup.Execute(null);
        // Once confirmed, the lookup address is the site's root followed by the scanned text.
        Assert.Equal("https://www.barcodelookup.com/0123456789012", Browser.Opened[^1]);
    }

    /// <summary>
    /// Each row pairs a text and a format with the expected icon, type name and website button; the
    /// lookup button is false in all four rows. An ftp link gets no website button, and PDF_417
    /// gets the type Unknown [1024].
    /// </summary>
    [Theory]
    [InlineData("https://a.io", BarcodeFormat.QR_CODE, "baseline_public_black_36pt.png", "QR Code", true)]
    [InlineData("BEGIN:VCARD\nEND:VCARD", BarcodeFormat.AZTEC, "icon_vcard.png", "Aztec Code", false)]
    [InlineData("WIFI:S:home;;", BarcodeFormat.DATA_MATRIX, "baseline_network_wifi_black_36pt.png", "Data Matrix", false)]
    [InlineData("ftp://a.io", BarcodeFormat.PDF_417, "baseline_qr_code_black_36pt.png", "Unknown [1024]", false)]
    public void FormatAndTextPickIconTypeAndButtons(string text, BarcodeFormat format, string image, string type, bool website)
    {
        // The app is started only to initialise Forms and App.Current; the view model is built
        // directly, without a page.
        Start(PermissionStatus.Denied);
        var details = new ItemDetailViewModel { Text = text };
        details.SetIconAndType(format);
        Assert.Equal((image, type, website, false), (details.Image, details.Type, details.WebsiteButtonVisible, details.BarCodeLookupButtonVisible));
    }
}
