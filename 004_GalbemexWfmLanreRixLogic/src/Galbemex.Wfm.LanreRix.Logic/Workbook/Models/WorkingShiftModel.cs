/*
 * Immutable working shift with its related data already resolved. The constructor stores the
 * employee, column, status, department, group, position category, comments, tasks and work hours
 * as given. It also flattens the start and end EventDateTime values into plain DateTime properties
 * so consumers get one usable timestamp each.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class WorkingShiftModel
    {
        public WorkingShiftModel(DateTime displayDate, string shiftKey, string shiftCodeDescription, string shiftPhone, string shiftCategory, EmployeeModel employee, ColumnModel column, StatusModel status, DepartmentModel department, string shiftCode, EventDateTime start, EventDateTime end, GroupModel group, List<CommentModel> comments, List<TaskModel> tasks, PositionCategoryModel positionCategory, double workHours)
        {
            DisplayDate = displayDate;
            ShiftKey = shiftKey;
            ShiftCodeDescription = shiftCodeDescription;
            ShiftPhone = shiftPhone;
            ShiftCategory = shiftCategory;
            Employee = employee;
            Column = column;
            Status = status;
            Department = department;
            ShiftCode = shiftCode;
            // Uses the timed value first and the date-only value second. For example, with
            // DateTime null and Date set, Start becomes that Date. With both null, Start becomes
            // DateTime.MinValue, which marks a missing time rather than a real one.
            Start = start.DateTime ?? start.Date ?? DateTime.MinValue;
            // End uses the same fallback. As a result, End can be DateTime.MinValue while Start is
            // set, and nothing here checks that End comes after Start.
            End = end.DateTime ?? end.Date ?? DateTime.MinValue;
            Group = group;
            Comments = comments;
            Tasks = tasks;
            PositionCategory = positionCategory;
            WorkHours = workHours;
        }

        public DateTime DisplayDate { get; }

        public string ShiftKey { get; }

        public string ShiftCodeDescription { get; }

        public string ShiftPhone { get; }

        public string ShiftCategory { get; }

        public EmployeeModel Employee { get; }

        public ColumnModel Column { get; }

        public StatusModel Status { get; }

        public DepartmentModel Department { get; }

        public string ShiftCode { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public GroupModel Group { get; }

        /// <summary>
        /// Comments and Tasks keep the caller's list references without copying them.
        /// </summary>
        public List<CommentModel> Comments { get; }

        public List<TaskModel> Tasks { get; }

        public PositionCategoryModel PositionCategory { get; }

        /// <summary>
        /// Taken as passed in, not calculated from Start and End.
        /// </summary>
        public double WorkHours { get; }
    }
}
