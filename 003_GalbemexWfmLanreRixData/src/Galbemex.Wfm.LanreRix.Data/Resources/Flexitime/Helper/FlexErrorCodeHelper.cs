/*
 * Turns a flexitime error code string into a fixed, user-facing message.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Helper
{
    public static class FlexErrorCodeHelper
    {
        public static string GetErrorText(string errorCode)
        {
            // Matching is exact and case-sensitive. Null, an empty string or any unlisted code
            // falls to the default branch, so the method never returns null.
            switch (errorCode)
            {
                case "missing_agreement":
                    return "Mangler gyldig fleks-avtale.";
                case "source_blocked":
                    return "Kan ikke stemple fra denne enheten.";
                case "too_fast":
                    return "Kan ikke stemple så ofte.";
                case "duplicate":
                    return "Det finnes duplikate stemplinger.";
                case "punshes_forward_in_time":
                    return "Det finnes andre stemplinger fremover i tid.";
                case "overlap":
                    return "Overlappende fleks-perioder.";
                case "exception":
                    return "Intern feil.";
                default:
                    return "En ukjent feil har oppstått.";
            }
        }
    }
}
