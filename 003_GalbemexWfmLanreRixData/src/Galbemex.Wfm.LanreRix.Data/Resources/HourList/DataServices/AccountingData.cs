/*
 * Holds one accounting entry: cost type name and code, a whole-number amount, two signatures, a
 * comment and an optional export flag. All are set through the constructor and stay editable
 * afterwards.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices;

public sealed class AccountingData
{
    public AccountingData(string costTypeName,
        string costTypeCode,
        int amount,
        string sign1 = null,
        string sign2 = null,
        string comment = null,
        bool? overrideExported = null)
    {
        CostTypeName = costTypeName;
        CostTypeCode = costTypeCode;
        Amount = amount;
        Sign1 = sign1;
        Sign2 = sign2;
        Comment = comment;
        // Exported stays null unless overrideExported is passed, so null is kept distinct from an
        // explicit false.
        Exported = overrideExported;
    }

    public string CostTypeName { get; set; }
    public string CostTypeCode { get; set; }
    public int Amount { get; set; }
    public string Sign1 { get; set; }
    public string Sign2 { get; set; }
    public string Comment { get; set; }
    public bool? Exported { get; set; }
}
