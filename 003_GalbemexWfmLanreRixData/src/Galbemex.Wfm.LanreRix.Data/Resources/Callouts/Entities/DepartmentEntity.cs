/*
 * JSON shape of the department nested in a self-service shift, mapped by Newtonsoft from camelCase
 * fields; it has the same five fields as SelfServiceDepartment in the common entities.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities
{
    public sealed class DepartmentEntity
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
