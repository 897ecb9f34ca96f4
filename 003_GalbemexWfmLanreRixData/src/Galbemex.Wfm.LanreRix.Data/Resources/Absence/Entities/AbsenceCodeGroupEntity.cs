using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
/// <summary>
/// Temp representation for AbsenceCodeGroup.
/// </summary>
public sealed class AbsenceCodeGroupEntity
{
    /// <summary>
    /// Key of Absence Code Group.
    /// Example of keys for Absence Code Group: "vacation", "illness", "temporary".
    /// </summary>
    [JsonProperty("key")]
    public string Key { get; set; }

    /// <summary>
    /// Name of Absence Code Group. Standard names are "Vacation", "Illness", "Temporary".
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    /// Type of Absence Code Group. Values are "Vacation" and "Occasional".
    /// </summary>
    [JsonProperty("type")]
    public string Type { get; set; }
}
