/*
 * Registers an Android implementation of the shared services interface with Xamarin.Forms'
 * dependency service, letting shared code close the app.
 */
using Android.Runtime;

[assembly: Xamarin.Forms.Dependency(typeof(LorraNix.Droid.Services.MiscServices))]

namespace LorraNix.Droid.Services
{
    internal class MiscServices : LorraNix.Services.IMiscServices
    {
        public void KillApplication()
        {
            // FinishAffinity finishes the current activity and every activity below it in the same
            // task.
            Xamarin.Essentials.Platform.CurrentActivity.FinishAffinity();
        }
    }
}
