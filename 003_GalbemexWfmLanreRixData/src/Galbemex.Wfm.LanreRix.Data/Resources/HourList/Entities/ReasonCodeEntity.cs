/*
 * Pairs a reason code with its display name, as plain data.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

public sealed class ReasonCodeEntity
{
    public string Code { get; set; }
    public string Name { get; set; }
}
