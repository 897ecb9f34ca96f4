namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

/// <summary>
/// Value for a chosen property.
/// </summary>
public sealed class AbsencePropertyValueEntity
{
    /// <summary>
    /// Key of the chosen property.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// Value for the chosen property.
    /// </summary>
    public string Value { get; set; }
}
