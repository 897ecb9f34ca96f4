/*
 * JSON shape for a department attached to a self-service record, with Newtonsoft mapping each
 * property to a camelCase field; it has the same five fields as DepartmentEntity.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Entities
{
    public sealed class SelfServiceDepartment
    {
        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("shortName")]
        public string ShortName { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("treeCode")]
        public string TreeCode { get; set; }
    }
}
