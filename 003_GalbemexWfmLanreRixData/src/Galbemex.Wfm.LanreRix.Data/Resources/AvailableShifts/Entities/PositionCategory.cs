namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;

public sealed class PositionCategory
{
    /// <summary>
    /// The position category unique identifier.
    /// </summary>
    public string Code { get; set; }
    
    /// <summary>
    /// The position category name
    /// </summary>
    public string Name { get; set; }
}
