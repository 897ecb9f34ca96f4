namespace Galbemex.Wfm.LanreRix.Data.Resources.About.Entities
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// About entity for a specified resource.
    /// </summary>
    public sealed class AboutResourceEntity
    {
        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        [JsonProperty("resourceName")]
        public string Name { get; set; }
            
        /// <summary>
        /// Gets or sets the resource versions.
        /// </summary>
        [JsonProperty("resourceVersions")]
        public List<ResourceVersionEntity> ResourceVersions { get; set; }
    }
}
