/*
 * Fixed application-wide values: display names, OAuth client and grant settings, a tracking
 * identifier and an animation duration. Each property returns the same literal on every access.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Constants
{
    public static class AppConstants
    {
        public static string AppName => "Galbemex LanreRix";

        public static string AppShortName => "LanreRix";

        public static string ClientId => "YOUR_CLIENT_ID";

        public static string GrantType => "urn:oauth2.gat.wfm.example:grant_type:device_code:1.0";

        public static string Scope => "gat-mobile-web-api role:employee";

        public static string TrackingId => "YOUR_TRACKING_ID";

        public static int AnimationDuratinTime => 220;
    }
}
