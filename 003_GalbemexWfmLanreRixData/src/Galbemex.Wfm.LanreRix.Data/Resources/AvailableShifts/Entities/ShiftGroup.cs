namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;

public sealed class ShiftGroup
{
    /// <summary>
    /// The unique shift group identifier.
    /// </summary>
    public string Code { get; set; }
    
    /// <summary>
    /// The shift group's name.
    /// </summary>
    public string Name { get; set; }
}
