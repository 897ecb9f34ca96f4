/*
 * Immutable detail line of an accounting item, holding cost type, amount, export and transfer-pay
 * flags, signatures, dimensions and a comment.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class AccountingItemDetailModel
    {
        public AccountingItemDetailModel(bool exported, IEnumerable<SignatureModel> signatures, IEnumerable<DimensionModel> dimensions, CostTypeModel costType, double amount, bool ignoreTransferPay, string comment)
        {
            // No argument is null-checked, and the sequences are stored as given, so lazy ones
            // from the factory are re-evaluated on each enumeration.
            Exported = exported;
            Signatures = signatures;
            Dimensions = dimensions;
            CostType = costType;
            Amount = amount;
            IgnoreTransferPay = ignoreTransferPay;
            Comment = comment;
        }

        public double Amount { get; }
        public CostTypeModel CostType { get; }
        public IEnumerable<DimensionModel> Dimensions { get; }
        public IEnumerable<SignatureModel> Signatures { get; }
        public bool Exported { get; }
        public bool IgnoreTransferPay { get; }
        public string Comment { get; }
    }
}
