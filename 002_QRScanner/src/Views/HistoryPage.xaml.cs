using QR_Scanner.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QR_Scanner.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryPage : ContentPage
    {
        public HistoryPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            lstItems.ItemsSource = await App.Database.GetItemsAsync();
        }

        async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            await Shell.Current.GoToAsync($"{nameof(ItemDetailPage)}?ItemId={((Item)e.Item).Id}");
        }
    }
}
