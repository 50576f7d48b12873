using QR_Scanner;
using QR_Scanner.ViewModels;
using QR_Scanner.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

public class PermissionGateTests
{
    static bool Overlay(Page gate) => gate.FindByName<Grid>("grdSpinner").IsVisible;

    [Fact]
    public void StartShowsGateUnderCheckingOverlay()
    {
        Forms.Init();
        Assert.True(Overlay(Assert.IsType<PreScanPage>(new App().MainPage)));
    }

    [Fact]
    public void CameraAllowedShellReplacesGate() =>
        Assert.IsType<AppShell>(Phone.Start(PermissionStatus.Granted).MainPage);

    [Fact]
    public void CameraDeniedOverlayHides() =>
        Assert.False(Overlay(Phone.Start(PermissionStatus.Denied).MainPage));

    [Fact]
    public void RequestShowsShellOnlyWhenAllowed()
    {
        var app = Phone.Start(PermissionStatus.Denied);
        var gate = app.MainPage;
        var model = (PreScanViewModel)gate.BindingContext;
        model.CmdEnable.Execute(null);
        Assert.Same(gate, app.MainPage);

        Permissions.UserAnswer = PermissionStatus.Granted;
        model.CmdEnable.Execute(null);
        Assert.IsType<AppShell>(app.MainPage);
        Assert.True(Overlay(gate));
    }

    [Fact]
    public void ExitFinishesTheActivity()
    {
        ((PreScanViewModel)Phone.Start(PermissionStatus.Denied).MainPage.BindingContext).CmdKillApp.Execute(null);
        Assert.True(Platform.CurrentActivity.IsFinishing);
    }
}
