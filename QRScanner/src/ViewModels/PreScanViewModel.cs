/*
 * View model of the permission page. The overlay flag starts true, and Exit asks the platform
 * service to kill the app. Enable asks for camera access and, only when it is granted, replaces
 * MainPage with the shell; a refusal leaves the page as it is, so the user can tap again.
 */
using System.Windows.Input;
using LorraNix.Services;
using LorraNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QR_Scanner.ViewModels
{
    public class PreScanViewModel : BaseViewModel
    {
        // The overlay covers the page while the permission is checked.
        private bool spinnerVisible = true;
        public bool SpinnerVisible
        {
            get => spinnerVisible;
            set => SetProperty(ref spinnerVisible, value);
        }

        public ICommand CmdKillApp { get; set; }
        public ICommand CmdEnable { get; set; }

        public PreScanViewModel()
        {
            Title = "Camera Permissions";
            CmdKillApp = new Command(() => DependencyService.Get<IMiscServices>().KillApplication());
            CmdEnable = new Command(async () =>
            {
                if (await Permissions.RequestAsync<Permissions.Camera>() == PermissionStatus.Granted)
                {
                    // The overlay is turned back on before the swap, so the old page is left
                    // covered.
                    SpinnerVisible = true;
                    App.Current.MainPage = new AppShell();
                }
            });
        }
    }
}
