/*
 * Department record holding a code, a full name and a short name.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common.Entities;

public sealed class Department
{
    public string Code { get; set; }

    public string Name { get; set; }

    public string ShortName { get; set; }
}
