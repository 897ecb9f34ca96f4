/*
 * Key names for stored credentials; each key equals its property's name.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Constants
{
    public static class CredentialStorageKeys
    {
        public static string CompanyName => "CompanyName";

        public static string RefreshToken => "RefreshToken";

        public static string WebApiUrl => "WebApiUrl";
    }
}
