using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

/// <summary>
/// The event another event belongs to.
/// </summary>
public sealed class EventRelation
{
    [JsonProperty("key")]
    public string Key { get; set; }

    [JsonProperty("kind")]
    public string Kind { get; set; }
}
