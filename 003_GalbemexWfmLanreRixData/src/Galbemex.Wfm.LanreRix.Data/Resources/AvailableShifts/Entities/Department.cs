namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;

/// <summary>
/// Department as nested in an available shift; Code identifies it, Name and ShortName are display
/// text.
/// </summary>
public sealed class Department
{
    /// <summary>
    /// The department unique identifier.
    /// </summary>
    public string Code { get; set; }
    
    /// <summary>
    /// The department name
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// The department's short name.
    /// </summary>
    public string ShortName { get; set; }
}
