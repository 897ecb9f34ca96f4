namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

/// <summary>
/// One row in an AccountingItemEntity's Details list; signatures and the exported flag are kept per
/// row.
/// </summary>
public sealed class AccountingItemDetailEntity
{
    public double Amount { get; set; }
    public CostTypeEntity CostType { get; set; }
    public List<DimensionEntity> Dimensions { get; set; }
    public List<SignatureEntity> Signatures { get; set; }
    public bool Exported { get; set; }

    /// <summary>
    /// Indicates whether this detail should be ignored when performing transfer pay
    /// </summary>
    public bool IgnoreTransferPay { get; set; }

    /// <summary>
    /// Comment for user entry
    /// </summary>
    public string Comment { get; set; }
}
