namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

/// <summary>
/// Temp model representing ChildRequirement.
/// </summary>
public sealed class ChildRequirementEntity
{
    /// <summary>
    /// Temp value for Child requirement type.
    /// </summary>
    public string Type { get; set; }

    /// <summary>
    /// MinimumAge
    /// </summary>
    public int? MinimumAge { get; set; }

    /// <summary>
    /// MaximumAge
    /// </summary>
    public int? MaximumAge { get; set; }
}
