/*
 * Models one working shift for GetWorkingShiftsAsync and GetWorkingShiftAsync. It nests the
 * employee, column, status, group, comments, tasks and position category, next to the shift key,
 * code, phone and category. It also holds EventDateTime start and end, and WorkHours as a double.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;
using Department = Galbemex.Wfm.LanreRix.Data.Common.Entities.Department;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class WorkingShiftEntity
{
    public DateTime DisplayDate { get; set; }

    public string ShiftKey { get; set; }

    public string ShiftCodeDescription { get; set; }

    public string ShiftPhone { get; set; }
    
    public string ShiftCategory { get; set; }
    
    public EmployeeEntity Employee { get; set; }

    public ColumnEntity Column { get; set; }

    public StatusEntity Status { get; set; }

    public Department Department { get; set; }

    public string ShiftCode { get; set; }

    public EventDateTime Start { get; set; }

    public EventDateTime End { get; set; }

    public GroupEntity Group { get; set; }

    public List<CommentEntity> Comments { get; set; }

    public List<TaskEntity> Tasks { get; set; }
    
    public PositionCategory PositionCategory { get; set; }

    public double WorkHours { get; set; }
}
