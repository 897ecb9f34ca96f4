/*
 * Version-2 calendar event entity, identified by "key" instead of "id", with an optional parent.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

public sealed class EventEntity : EventEntityBase
{
    [JsonProperty("key")]
    public string Key { get; set; }

    [JsonProperty("parent")]
    public EventRelation? Parent { get; set; }
}
