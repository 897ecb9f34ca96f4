namespace Galbemex.Wfm.LanreRix.Data.Resources.About.Entities
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// About entity.
    /// </summary>
    public sealed class AboutEntity
    {
        /// <summary>
        /// Gets or sets the API Galbemex® GAT version.
        /// </summary>
        [JsonProperty("apiGatVersion")]
        public string ApiGatVersion { get; set; }

        /// <summary>
        /// Gets or sets the API resource versions.
        /// </summary>
        [JsonProperty("apiResourceVersions")]
        public Dictionary<string, string[]> ApiResourceVersions { get; set; }
    }
}
