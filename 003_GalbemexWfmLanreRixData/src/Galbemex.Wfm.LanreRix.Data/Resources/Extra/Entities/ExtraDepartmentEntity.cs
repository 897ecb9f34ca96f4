/*
 * A department offered for extra-shift requests, with names, a tree code and a project-visibility
 * setting.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;

public sealed class ExtraDepartmentEntity
{
    public String Code { get; set; }
    public String Name { get; set; }
    public String ShortName { get; set; }
    public String DisplayName { get; set; }
    public String TreeCode { get; set; }
    public String ProjectVisibility { get; set; }
}
