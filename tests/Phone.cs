using QR_Scanner;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Phone
{
    // Starts the app as the example does, with the camera permission that the device has recorded.
    public static App Start(PermissionStatus camera)
    {
        Forms.Init();
        Permissions.Statuses[typeof(Permissions.Camera)] = camera;
        var app = new App();
        Forms.LoadApplication(app);
        return app;
    }

    public static bool Overlay(Page gate) => gate.FindByName<Grid>("grdSpinner").IsVisible;
}
