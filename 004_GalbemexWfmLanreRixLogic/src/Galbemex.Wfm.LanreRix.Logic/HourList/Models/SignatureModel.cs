/*
 * Immutable code and signature text pair; null is rejected for both, so the model factory supplies
 * empty strings for missing values.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class SignatureModel
    {
        public SignatureModel(string code, string signature)
        {
            Code = code ?? throw new ArgumentNullException(nameof(code));
            Signature = signature ?? throw new ArgumentNullException(nameof(signature));
        }

        public string Code { get; }
        public string Signature { get; }
    }
}
