using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities;

/// <summary>
/// A calendar event; <see cref="Kind"/> (calendar#event#…) tells what it is, <see cref="ExtendedProperties"/> its details.
/// </summary>
public abstract class EventEntityBase
{
    [JsonProperty("kind")]
    public string Kind { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }

    [JsonProperty("location")]
    public string Location { get; set; }

    [JsonProperty("start")]
    public EventDateTime Start { get; set; }

    [JsonProperty("end")]
    public EventDateTime End { get; set; }

    [JsonProperty("extendedProperties")]
    public Dictionary<string, object> ExtendedProperties { get; set; }
}
