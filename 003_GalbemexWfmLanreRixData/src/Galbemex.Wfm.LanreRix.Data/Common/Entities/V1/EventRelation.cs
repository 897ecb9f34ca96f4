using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities.V1;

/// <summary>
/// The event another event belongs to.
/// </summary>
public sealed class EventRelation
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("kind")]
    public string Kind { get; set; }
}
