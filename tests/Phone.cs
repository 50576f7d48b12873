using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using QR_Scanner;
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
        return app;
    }

    public static bool Overlay(Page gate) => gate.FindByName<Grid>("grdSpinner").IsVisible;

    public static void WaitUntil(Func<bool> done) => Xunit.Assert.True(SpinWait.SpinUntil(done, 5000));
}
