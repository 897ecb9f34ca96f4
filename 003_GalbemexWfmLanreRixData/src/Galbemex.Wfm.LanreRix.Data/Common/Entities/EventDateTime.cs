using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities;

/// <summary>
/// A point in time of an event: whole-day events carry only <see cref="Date"/>, others <see cref="DateTime"/>.
/// </summary>
public sealed class EventDateTime
{
    [JsonProperty("date")]
    public DateTime? Date { get; set; }

    [JsonProperty("dateTime")]
    public DateTime? DateTime { get; set; }

    // The demo data builds event keys from their start and end.
    public override string ToString() => $"{Date ?? DateTime:o}";
}
