/*
 * One reason code as listed by the V2.1 and V3 reason-code lookups: a key plus its code and name.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1
{
    public sealed class ReasonCodeEntity
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
