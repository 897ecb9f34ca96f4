/*
 * Carries the default values read from the config defaults route, which here is a single
 * department code.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;

public sealed class DefaultValueEntity
{
    public String DepartmentCode { get; set; }
}
