/*
 * Application root that starts on PreScanPage and shares one item database, kept in Items.db3
 * under the local application-data folder. It also offers alert helpers that forward to whichever
 * page is MainPage, and a test for web links.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using QR_Scanner.Services;
using QR_Scanner.Views;
using Xamarin.Forms;

namespace QR_Scanner
{
    public partial class App : Application
    {
        private static ItemDatabase database;
        /// <summary>
        /// The database is created on first read, so the file and its Item table appear only when
        /// something first uses Database. Every later read returns the same instance.
        /// </summary>
        public static ItemDatabase Database =>
            database ?? (database = new ItemDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Items.db3")));

        public static new App Current => (App)Application.Current;

        public App()
        {
            InitializeComponent();
            MainPage = new PreScanPage();
        }

        /// <summary>
        /// Both overloads go through the current MainPage, so once the shell replaces the
        /// permission page, alerts are raised on the shell.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) =>
            MainPage.DisplayAlert(title, message, accept, cancel);

        public Task DisplayAlert(string title, string message, string cancel) =>
            MainPage.DisplayAlert(title, message, cancel);

        public bool CheckURL(string text) =>
            Uri.TryCreate(text, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }
}
