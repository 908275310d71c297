// Stand-in for the licence server that the Register dialog (Activation) asks to verify a key.
// There is no licence server here and no key is ever made, so every key is refused.
// It makes no network call.
namespace RenbeRix
{
    internal static class LicenseServer
    {
        /// <summary>
        /// Always false: no key is accepted, so the edition CForLaunchUp found stays in force.
        /// </summary>
        internal static bool funToVerifyKey(string strKey)
        {
            return false;
        }
    }
}
