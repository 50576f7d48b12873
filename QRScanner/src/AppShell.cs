/*
 * Shell that is set as MainPage once camera access is granted; it holds the history page and the
 * detail route.
 */
using QR_Scanner.Views;
using Xamarin.Forms;

namespace QR_Scanner
{
    public class AppShell : Shell
    {
        public AppShell()
        {
            Routing.RegisterRoute(nameof(ItemDetailPage), typeof(ItemDetailPage));
            Items.Add(new ShellContent { Content = new HistoryPage() });
        }
    }
}
