/*
 * Carries one third-party license entry, which Newtonsoft.Json fills from the JSON keys "name" and
 * "license_url".
 */
using Newtonsoft.Json;

namespace LanreRix.UI.Pages.Licenses.Models
{
    public sealed class LicenseModel : ILicenseModel
    {
        [JsonProperty("name")]        public string PackageName { get; set; }
        [JsonProperty("license_url")] public string LicenseUrl  { get; set; }
    }
}
