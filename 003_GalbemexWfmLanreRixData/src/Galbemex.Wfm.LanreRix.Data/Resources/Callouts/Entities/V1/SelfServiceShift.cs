/*
 * Shift attached to a V1 callout; ActivateDate is kept as the raw JSON string rather than parsed
 * into a date, and IsCombinationShift stays false when the field is absent.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1
{
    public sealed class SelfServiceShift
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    
        [JsonProperty("shiftCode")]
        public string ShiftCode { get; set; }

        [JsonProperty("isCombinationShift")]
        public bool IsCombinationShift { get; set; }

        
        [JsonProperty("department")]
        public DepartmentEntity Department { get; set; }

        [JsonProperty("activateDate")]
        public string ActivateDate { get; set; }
    }
}
