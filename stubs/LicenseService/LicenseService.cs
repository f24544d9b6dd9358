// Stand-in for the maker's licence service, which is not rebuilt: it refuses every licence key
// and every trial extension code.
namespace Optimist.Licensing
{
    public static class LicenseService
    {
        /// <summary>
        /// Registers the licence key for the name; false when the key is refused.
        /// </summary>
        public static bool RegisterKey(string name, string key)
        {
            return false;
        }

        /// <summary>
        /// Extends the time trial with the extension code; false when the code is refused.
        /// </summary>
        public static bool ExtendTrial(string code)
        {
            return false;
        }
    }
}
