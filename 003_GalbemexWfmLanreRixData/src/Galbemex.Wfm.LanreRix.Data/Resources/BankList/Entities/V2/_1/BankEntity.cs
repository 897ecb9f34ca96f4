namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1;

/// <summary>
/// Bank in the v2.1 shape: the v2 fields plus UnitType. This is the element type the v2.1 bank list
/// data service asks for.
/// </summary>
public sealed class  BankEntity
{
    /// <summary>
    /// The bank unique identifier
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// The bank name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The bank type name.
    /// </summary>
    public string Type { get; set; }

    /// <summary>
    /// The bank balance.
    /// </summary>
    public double Balance { get; set; }

    /// <summary>
    /// The bank unit name.
    /// </summary>
    public string Unit { get; set; }

    /// <summary>
    /// The bank unit type.
    /// </summary>
    public string UnitType { get; set; }

    /// <summary>
    /// The bank department code.
    /// </summary>
    public string DepartmentCode { get; set; }

    /// <summary>
    /// The bank department name.
    /// </summary>
    public string DepartmentName { get; set; }
}
