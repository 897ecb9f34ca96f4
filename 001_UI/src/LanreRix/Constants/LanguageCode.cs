/*
 * Culture codes for supported languages; Default returns the English code, en-US.
 */
namespace LanreRix.Constants
{
    public static class LanguageCode
    {
        public static string English => "en-US";
        public static string Norwegian => "nb-NO";
        public static string Swedish => "sv-SE";
        public static string Default => English;
    }
}
