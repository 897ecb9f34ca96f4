/*
 * Key, code and name of an overtime code; project lookups reuse this shape.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

public sealed class ExtraOvertimeCodeEntity
{
    public String Key { get; set; }
    public String Code { get; set; }
    public String Name { get; set; }
}
