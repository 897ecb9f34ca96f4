/*
 * Carries one clocked period, with its in and out times and statuses, and the hour totals read
 * from JSON.
 */
using Newtonsoft.Json;
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities
{
    /// <summary>
    /// Represents a clock period, and the numbers connected to it
    /// </summary>
    public sealed class FlexPeriodEntity
    {
        public string Key { get; set; }
        public DateTime ClockedIn { get; set; }
        public DateTime ClockedOut { get; set; }
        public string ClockedInStatus { get; set; }
        public string ClockedOutStatus { get; set; }
        /// <summary>
        /// NullValueHandling.Ignore makes Json.NET skip a JSON null for these non-nullable doubles,
        /// so the property keeps its default of 0 instead of failing to convert. On writing, a
        /// double is never null, so these values are always written.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double ClockedHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double WorkingHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double EarnedHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double UnhandledHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double MissingHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double RegisteredExtraHours { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double RegisteredAbsenceHours { get; set; }
    }
}
