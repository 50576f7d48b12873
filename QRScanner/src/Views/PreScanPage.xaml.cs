/*
 * Checks the camera permission each time the page appears. When permission is granted, it shows
 * the spinner and replaces the application's main page with the shell; otherwise it hides the
 * spinner and stays on this page, whose bindings come from a new PreScanViewModel.
 */
using QR_Scanner.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QR_Scanner.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreScanPage : ContentPage
    {
        public PreScanPage()
        {
            InitializeComponent();
            BindingContext = new PreScanViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Queued on the main thread because the check changes a view and swaps the main page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await CheckCameraPermission();
            });
        }

        async Task CheckCameraPermission()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status == PermissionStatus.Granted)
            {
                grdSpinner.IsVisible = true;
                App.Current.MainPage = new AppShell();
            }
            else
            {
                grdSpinner.IsVisible = false;
            }
        }
    }
}
