/*
 * Version 2.1 callout record: the V2 fields plus overtimeCodeKey, the same field the V2.1 service
 * sends on create and edit.
 */
using Newtonsoft.Json;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1
{
    public sealed class CalloutEntity
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("start")]
        public EventDateTime Start { get; set; }

        [JsonProperty("end")]
        public EventDateTime End { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        [JsonProperty("selfServiceShift")]
        public SelfServiceShift SelfServiceShift { get; set; }

        [JsonProperty("selfServiceDepartment")]
        public SelfServiceDepartment SelfServiceDepartment { get; set; }

        [JsonProperty("workHours")]
        public double WorkHours { get; set; }

        [JsonProperty("status")]
        public Status Status { get; set; }

        /// <summary>
        /// Holds only the key of the overtime code, not a nested object; a record without one
        /// deserializes with this left null.
        /// </summary>
        [JsonProperty("overtimeCodeKey")]
        public string OvertimeCodeKey { get; set; }
    }
}
