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

        public void FinishAffinity() => IsFinishing = true;
    }
}
