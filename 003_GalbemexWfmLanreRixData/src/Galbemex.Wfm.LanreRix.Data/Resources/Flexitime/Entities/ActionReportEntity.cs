/*
 * Holds the reply to a clock action: a status plus an optional error code and balances. With
 * NullValueHandling.Ignore, those three optional members are left out when they are null on
 * writing, and JSON nulls for them are skipped on reading.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities
{
    /// <summary>
    /// Represents the result of an action
    /// </summary>
    public sealed class ActionReportEntity
    {
        public ActionStatus Status { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? CalculatedBalance { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public double? CalculatedTodayBalance { get; set; }
    }
}
