/*
 * Maps working shift entities into WorkingShiftModel instances, building a nested model for each
 * part: employee, column, status, department, comments, tasks, group and position category.
 * Mapping runs lazily through Select, once per enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Factories;

public sealed class WorkingShiftModelFactory : IModelFactory<WorkingShiftEntity, WorkingShiftModel>
{
    public IEnumerable<WorkingShiftModel> CreateModels(IEnumerable<WorkingShiftEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    private WorkingShiftModel CreateModel(WorkingShiftEntity entity)
    {
        // Comments have no null guard, so entity.Comments must be non-null for mapping to succeed.
        var comments = entity.Comments.Select(comment => new CommentModel(comment.Code, comment.Comment)).ToList();

        // Unlike comments, a missing task collection is tolerated, and a null entity.Tasks gives a
        // null tasks list rather than an empty one.
        var tasks = entity.Tasks?.Select(task =>
            new TaskModel(task.TaskKey, task.Start, task.End, task.Name, task.Description,
                new DepartmentModel(task.Department.Code, task.Department.Name, task.Department.ShortName),
                new DepartmentModel(task.Department.Code, task.Department.Name, task.Department.ShortName))).ToList();
        var employee = new EmployeeModel(entity.Employee.EmployeeKey, entity.Employee.FirstName, entity.Employee.MiddleName, entity.Employee.LastName, entity.Employee.Initials, entity.Employee.Nickname, entity.Employee.Presence);
        // A missing sort order becomes 0, so such columns sort together with columns that have an
        // explicit zero.
        var column = new ColumnModel(entity.Column.ColumnKey, entity.Column.Name, entity.Column.SortOrder ?? 0);
        var status = new StatusModel(entity.Status.Code, entity.Status.ShortLabel, entity.Status.Label);
        var department = new DepartmentModel(entity.Department.Code, entity.Department.Name, entity.Department.ShortName);
        // Group and position category fall back to parameterless models when the entity lacks
        // them, so the shift model never receives null for these two.
        var group = new GroupModel();
        if (entity.Group != null)
        {
            group = new GroupModel(entity.Group.Code, entity.Group.Name);
        }
        var positionCategory = new PositionCategoryModel();
        if (entity.PositionCategory != null)
        {
            positionCategory = new PositionCategoryModel(entity.PositionCategory.Code, entity.PositionCategory.Name);
        }
        return new WorkingShiftModel(entity.DisplayDate, entity.ShiftKey, entity.ShiftCodeDescription, entity.ShiftPhone, entity.ShiftCategory, employee, column, status, department, entity.ShiftCode, entity.Start, entity.End, group, comments, tasks, positionCategory, entity.WorkHours);
    }
}
