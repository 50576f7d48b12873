using System.Windows.Input;
using LorraNix.Services;
using LorraNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QR_Scanner.ViewModels
{
    public class PreScanViewModel : BaseViewModel
    {
        // The "Checking Permissions" overlay covers the page until the check hides it.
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
                var status = await Permissions.RequestAsync<Permissions.Camera>();
                if (status == PermissionStatus.Granted)
                {
                    SpinnerVisible = true;
                    App.Current.MainPage = new AppShell();
                }
            });
        }
    }
}
