/*
 * Describes a task on a working shift, with EventDateTime start and end, a name and a description.
 * It also carries two departments: Department and a separate ExecutingDepartment.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class TaskEntity
{
    public string TaskKey { get; set; }

    public EventDateTime Start { get; set; }

    public EventDateTime End { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public Department Department { get; set; }
    
    public Department ExecutingDepartment { get; set; }
}
