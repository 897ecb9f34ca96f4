/*
 * Pairs a signature code with its signature text, as plain data.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

public sealed class SignatureEntity
{
    public string Code { get; set; }
    public string Signature { get; set; }
}
