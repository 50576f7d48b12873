using QR_Scanner;
using QR_Scanner.ViewModels;
using QR_Scanner.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

public class PermissionGateTests
{
    [Fact]
    public void StartShowsGateUnderCheckingOverlay()
    {
        Forms.Init();
        var app = new App();
        var gate = Assert.IsType<PreScanPage>(app.MainPage);
        Assert.True(Phone.Overlay(gate));
        Assert.Equal("Checking Permissions", gate.FindByName<Label>("lblText").Text);
    }

    [Fact]
    public void CameraAllowedShellReplacesGate()
    {
        Forms.Init();
        Permissions.CameraStatus = PermissionStatus.Granted;
        var app = new App();
        var gate = app.MainPage;
        Forms.LoadApplication(app);
        Assert.IsType<AppShell>(app.MainPage);
        Assert.True(Phone.Overlay(gate));
    }

    [Fact]
    public void CameraDeniedOverlayHides()
    {
        var gate = Phone.Start(PermissionStatus.Denied).MainPage;
        Assert.IsType<PreScanPage>(gate);
        Assert.False(Phone.Overlay(gate));
        Assert.False(((PreScanViewModel)gate.BindingContext).SpinnerVisible);
    }

    [Fact]
    public void RequestShowsShellOnlyWhenAllowed()
    {
        var app = Phone.Start(PermissionStatus.Denied);
        var gate = app.MainPage;
        var model = (PreScanViewModel)gate.BindingContext;

        Permissions.UserAnswer = PermissionStatus.Denied;
        model.CmdEnable.Execute(null);
        Assert.Same(gate, app.MainPage);
        Assert.False(Phone.Overlay(gate));

        Permissions.UserAnswer = PermissionStatus.Granted;
        model.CmdEnable.Execute(null);
        Assert.IsType<AppShell>(app.MainPage);
        Assert.True(Phone.Overlay(gate));
    }

    [Fact]
    public void ExitFinishesTheActivity()
    {
        var model = (PreScanViewModel)Phone.Start(PermissionStatus.Denied).MainPage.BindingContext;
        model.CmdKillApp.Execute(null);
        Assert.True(Platform.CurrentActivity.IsFinishing);
    }
}
