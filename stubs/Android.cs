// Stand-in for the Android platform, which this machine lacks: only the members that the app calls.
namespace Android.Runtime
{
    public sealed class PreserveAttribute : System.Attribute { }
}

namespace Android.App
{
    public class Activity
    {
        public bool IsFinishing { get; private set; }

        // Finishes this activity and the ones below it in its task.
        public void FinishAffinity() => IsFinishing = true;
    }
}
