/*
 * Version-1 calendar event entity, identified by "id", with an optional parent relation.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities.V1;

public sealed class EventEntity : EventEntityBase
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("parent")]
    public EventRelation? Parent { get; set; }
}
