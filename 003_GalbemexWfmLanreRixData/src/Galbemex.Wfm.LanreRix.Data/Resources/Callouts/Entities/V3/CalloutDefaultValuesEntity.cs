/*
 * Default reason code key and shift category key returned by the V3 defaultValues lookup, named
 * the same as the V3 create fields.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3
{
    public sealed class CalloutDefaultValuesEntity
    {
        [JsonProperty("reasonCodeKey")]
        public string ReasonCodeKey { get; set; }

        [JsonProperty("shiftCategoryKey")]
        public string ShiftCategoryKey { get; set; }
    }
}
