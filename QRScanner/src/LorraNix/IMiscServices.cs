/*
 * Declares a service interface whose single member, KillApplication, takes no arguments and
 * returns nothing.
 */
namespace LorraNix.Services
{
    public interface IMiscServices
    {
        void KillApplication();
    }
}
