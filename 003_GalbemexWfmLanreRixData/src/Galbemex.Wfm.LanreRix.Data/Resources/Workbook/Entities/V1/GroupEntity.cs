/*
 * Pairs a group code with a name for WorkingShiftEntity.Group.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class GroupEntity
{
    public string Code { get; set; }

    public string Name { get; set; }
}
