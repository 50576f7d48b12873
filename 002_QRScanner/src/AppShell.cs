using Xamarin.Forms;

namespace QR_Scanner
{
    public class AppShell : Shell
    {
    }
}
