namespace Galbemex.Wfm.LanreRix.Data.Resources.About.Entities
{
    using Newtonsoft.Json;

    /// <summary>
    /// Resource version entity.
    /// </summary>
    public sealed class ResourceVersionEntity
    {
        /// <summary>
        /// Gets or sets the version string.
        /// </summary>
        [JsonProperty("versionString")]
        public string VersionString { get; set; }
    }
}
