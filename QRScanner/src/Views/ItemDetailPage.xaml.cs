/*
 * Detail page whose binding context is a new ItemDetailViewModel, created together with the page.
 */
using QR_Scanner.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QR_Scanner.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemDetailPage : ContentPage
    {
        public ItemDetailPage()
        {
            InitializeComponent();
            BindingContext = new ItemDetailViewModel();
        }
    }
}
