using System;
using System.Collections.Generic;
using QR_Scanner.Models;
using QR_Scanner.ViewModels;
using QR_Scanner.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing;

public class HistoryTests
{
    [Fact]
    public void TappedScanShowsItsDetails()
    {
        var (shell, details, item) = Phone.Open("4006381333931", BarcodeFormat.EAN_13);
        Assert.Equal(new DateTime(item.Timestamp).ToString("f"), details.Description);
        Assert.Equal(("EAN-13", "icon_barcode.png", true), (details.Type, details.Image, details.BarCodeLookupButtonVisible));

        foreach (var id in new[] { "abc", "999999" })
        {
            shell.GoToAsync($"ItemDetailPage?ItemId={id}");
            Assert.Null(((ItemDetailViewModel)shell.CurrentPage.BindingContext).Text);
        }
    }

    [Fact]
    public void DeleteRemovesScanOnlyWhenConfirmed()
    {
        var (shell, details, item) = Phone.Open("delete me", BarcodeFormat.QR_CODE);
        details.CmdDeleteThisItem.Execute(null);
        Assert.Equal("Delete Item", Forms.LastAlert.Title);
        Assert.IsType<ItemDetailPage>(shell.CurrentPage);

        Forms.AcceptAlerts = true;
        details.CmdDeleteThisItem.Execute(null);
        // The history reads the file again when it appears.
        Phone.WaitUntil(() => shell.CurrentPage is HistoryPage page
            && !((List<Item>)page.FindByName<ListView>("lstItems").ItemsSource).Exists(i => i.Id == item.Id));
    }

    [Fact]
    public void OpenWebsiteOpensOnlyUrls()
    {
        var (_, details, _) = Phone.Open("no link", BarcodeFormat.QR_CODE);
        Forms.AcceptAlerts = true;
        details.CmdLaunchURL.Execute(null);
        Assert.Equal("Unknown Text", Forms.LastAlert.Title);
        Assert.DoesNotContain("no link", Browser.Opened);

        (_, details, _) = Phone.Open("https://example.com/menu", BarcodeFormat.QR_CODE);
        Forms.AcceptAlerts = true;
        details.CmdLaunchURL.Execute(null);
        Assert.Equal("https://example.com/menu", Browser.Opened[^1]);
    }

    [Fact]
    public void BarcodeLookupOpensOnlyWhenLaunched()
    {
        var (_, details, _) = Phone.Open("0123456789012", BarcodeFormat.UPC_A);
        var opened = Browser.Opened.Count;
        details.CmdLaunchBarCodeLookup.Execute(null);
        Assert.Equal(opened, Browser.Opened.Count);

        Forms.AcceptAlerts = true;
        details.CmdLaunchBarCodeLookup.Execute(null);
        Assert.Equal("https://www.barcodelookup.com/0123456789012", Browser.Opened[^1]);
    }

    [Theory]
    [InlineData("https://a.io", BarcodeFormat.QR_CODE, "baseline_public_black_36pt.png", "QR Code", true, false)]
    [InlineData("BEGIN:VCARD\nEND:VCARD", BarcodeFormat.AZTEC, "icon_vcard.png", "Aztec Code", false, false)]
    [InlineData("WIFI:S:home;;", BarcodeFormat.DATA_MATRIX, "baseline_network_wifi_black_36pt.png", "Data Matrix", false, false)]
    [InlineData("ftp://a.io", BarcodeFormat.PDF_417, "baseline_qr_code_black_36pt.png", "Unknown [1024]", false, false)]
    public void FormatAndTextPickIconTypeAndButtons(string text, BarcodeFormat format, string image, string type, bool website, bool lookup)
    {
        Phone.Start(PermissionStatus.Denied);
        var details = new ItemDetailViewModel { Text = text };
        details.SetIconAndType(format);
        Assert.Equal((image, type, website, lookup), (details.Image, details.Type, details.WebsiteButtonVisible, details.BarCodeLookupButtonVisible));
    }
}
