/*
 * List of saved scans that is reloaded from the database each time the page appears. Tapping a row
 * navigates by route to the detail page, with the item's id in the query.
 */
using QR_Scanner.Models;
using Xamarin.Forms;

namespace QR_Scanner.Views
{
    public class HistoryPage : ContentPage
    {
        private readonly ListView lstItems = new ListView { ItemTemplate = new DataTemplate(typeof(TextCell)) };

        public HistoryPage()
        {
            Title = "History";
            lstItems.ItemTemplate.SetBinding(TextCell.TextProperty, nameof(Item.Text));
            lstItems.ItemTapped += async (sender, e) =>
                await Shell.Current.GoToAsync($"{nameof(ItemDetailPage)}?ItemId={((Item)e.Item).Id}");
            Content = lstItems;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Reloading on every appearance means rows deleted from the detail page are gone when
            // the user comes back.
            lstItems.ItemsSource = await App.Database.GetItemsAsync();
        }
    }
}
