/*
 * Processing state of a self-service record as read from JSON; LastProcessed is nullable, so a
 * missing or null lastProcessed field deserializes to null rather than DateTime.MinValue.
 */
using System;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities
{
    public sealed class Status
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("processedBy")]
        public string ProcessedBy { get; set; }

        [JsonProperty("lastProcessed")]
        public DateTime? LastProcessed { get; set; }

        [JsonProperty("processorComment")]
        public string ProcessorComment { get; set; }
    }
}
