using Newtonsoft.Json;
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities
{
    /// <summary>
    /// Represents the status of the clock
    /// </summary>
    public sealed class ClockStatusEntity
    {
        public DirectionStatus DirectionStatus { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Timestamp { get; set; }
    }
}
