/*
 * Holds two optional keys, for a reason code and a shift category, and either may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Models
{
    public sealed class CalloutDefaultValuesModel
    {
        public string? ReasonCodeKey { get; set; }
        public string? ShiftCategoryKey { get; set; }
    }
}
