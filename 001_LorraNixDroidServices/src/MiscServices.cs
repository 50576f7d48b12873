using Android.Runtime;

namespace LorraNix.Droid.Services
{
    internal class MiscServices : LorraNix.Services.IMiscServices
    {
        public void KillApplication()
        {
            var act = (Android.App.Activity)Android.App.Application.Context;
            // Finishes this activity and every activity below it sharing its task affinity.
            act.FinishAffinity();
        }
    }
}
