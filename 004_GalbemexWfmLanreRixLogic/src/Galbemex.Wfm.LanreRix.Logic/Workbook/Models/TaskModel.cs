/*
 * Immutable task record with a key, a name, a description, an owning department and an executing
 * department, plus start and end kept as EventDateTime values.
 */
using Newtonsoft.Json;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class TaskModel
    {
        public TaskModel(string taskKey, EventDateTime start, EventDateTime end, string name, string description, DepartmentModel department, DepartmentModel executingDepartment)
        {
            TaskKey = taskKey;
            Start = start;
            End = end;
            Name = name;
            Description = description;
            Department = department;
            ExecutingDepartment = executingDepartment;
        }

        public string TaskKey { get; }

        /// <summary>
        /// Start and End stay as EventDateTime here, unlike in WorkingShiftModel, so consumers must
        /// resolve its nullable DateTime and Date themselves.
        /// </summary>
        public EventDateTime Start { get; }

        public EventDateTime End { get; }

        public string Name { get; }

        public string Description { get; }

        public DepartmentModel Department { get; }

        public DepartmentModel ExecutingDepartment { get; }
    }
}
