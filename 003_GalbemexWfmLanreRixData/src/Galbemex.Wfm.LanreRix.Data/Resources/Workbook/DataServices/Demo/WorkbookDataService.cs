/*
 * Serves generated demo data through both the Demo and the V1 workbook interfaces, with no remote
 * calls. Working shifts are built per date: a random column picks the shift code, the code's first
 * letter picks the start hour, and the end is eight hours later. Names come from NameGenerator,
 * and presence, status and column come from one shared Random. The off-duty list is built the same
 * way for a fixed set of day offsets from now. Results are returned through ToTaskResult, so every
 * call completes synchronously.
 */
using LanguageExt;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

using LanguageExt.Common;

using DepartmentV1 = Galbemex.Wfm.LanreRix.Data.Common.Entities.Department;
using EventDateTimeV1 = Galbemex.Wfm.LanreRix.Data.Common.Entities.EventDateTime;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.Demo;

public sealed class WorkbookDataService : IWorkbookDataService, Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.V1.IWorkbookDataService
{
    private readonly NameGenerator _NameGenerator;
    /// <summary>
    /// Seeded from the tick count, so each instance yields a different sequence, and every random
    /// pick in the class draws from this one instance.
    /// </summary>
    private readonly Random _Rand = new Random(Environment.TickCount);

    public WorkbookDataService()
    {
        _NameGenerator = new NameGenerator();
    }

    public Task<Result<WorkingShiftEntity>> GetWorkingShiftAsync(string shiftKey, CancellationToken cancellationToken)
    {
        // Builds a fixed shell around the given key: random employee names, code "D", eight work
        // hours, a start one day before now and an end at now.
        var workingShift = new WorkingShiftEntity
        {
            DisplayDate = DateTime.Now,
            ShiftKey = shiftKey,
            Column = new ColumnEntity
            {
                ColumnKey = "1",
                Name = "",
                SortOrder = 0
            },
            Employee = new EmployeeEntity
            {
                EmployeeKey = Guid.NewGuid().ToString(),
                FirstName = _NameGenerator.GeneratorRandomName(NameType.FirstName),
                Initials = string.Empty,
                LastName = _NameGenerator.GeneratorRandomName(NameType.LastName),
                MiddleName = _NameGenerator.GeneratorRandomName(NameType.MiddleName),
                Nickname = string.Empty,
                Presence = "yes"
            },
            Status = new StatusEntity
            {
                Code = "",
                Label = "",
                ShortLabel = ""
            },
            Department = new DepartmentV1()
            {
                Code = "",
                Name = "",
                ShortName = ""
            },
            ShiftCode = "D",
            Start = new EventDateTimeV1
            {
                Date = DateTime.Now.AddDays(-1),
                DateTime = DateTime.Now.AddDays(-1)
            },
            End = new EventDateTimeV1
            {
                Date = DateTime.Now,
                DateTime = DateTime.Now
            },
            Group = new GroupEntity
            {
                Code = "",
                Name = ""
            },
            Comments = new List<CommentEntity>
            {
                new CommentEntity
                {
                    Code = "1",
                    Comment = ""
                }
            },
            WorkHours = 8,
            PositionCategory = new PositionCategory()
            {
                Code = "",
                Name = ""
            }
        };

        return workingShift.ToTaskResult();
    }


    public Task<Result<IEnumerable<WorkingShiftEntity>>> GetWorkingShiftsAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, CancellationToken cancellationToken)
    {
        // The dates are offsets from the current time, not from fromDate or toDate, and each call
        // regenerates every shift, so no two calls return the same keys, names or statuses.
        var myDemoData = CreateWorkingShifts(DateTime.Now.AddDays(-3), 8)
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(-1), 5))
                            .Concat(CreateWorkingShifts(DateTime.Now, 10))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(1), 4))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(3), 3))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(4), 5))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(6), 6))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(7), 3))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(8), 8))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(9), 12))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(11), 5))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(14), 7))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(15), 9))
                            .Concat(CreateWorkingShifts(DateTime.Now.AddDays(16), 5));

        // ToList copies the concatenated per-date lists into one list before it is returned.
        return myDemoData.ToList().AsEnumerable().ToTaskResult();
    }

    public Task<Result<IEnumerable<OffDutyEmployeeEntity>>> GetOffDutyEmployeesAsync(DateTime fromDate, DateTime toDate, IEnumerable<string> departmentCodes, bool includeAvailability, CancellationToken cancellationToken)
    {
        // Six days are covered with 25, 5, 10, 5, 12 and 5 entries, which makes 62 off-duty
        // employees in total.
        var myDemoData = CreateOffDutyEmployees(DateTime.Now.AddDays(-3), 25)
                       .Concat(CreateOffDutyEmployees(DateTime.Now.AddDays(-1), 5))
                       .Concat(CreateOffDutyEmployees(DateTime.Now, 10))
                       .Concat(CreateOffDutyEmployees(DateTime.Now.AddDays(1), 5))
                       .Concat(CreateOffDutyEmployees(DateTime.Now.AddDays(3), 12))
                       .Concat(CreateOffDutyEmployees(DateTime.Now.AddDays(4), 5));

        return myDemoData.ToList().AsEnumerable().ToTaskResult();
    }

    /// <summary>
    /// Adds numberOfEmployees entries that all share the given display date; 0 or less gives an
    /// empty list.
    /// </summary>
    private List<OffDutyEmployeeEntity> CreateOffDutyEmployees(DateTime displayDate, int numberOfEmployees)
    {
        var result = new List<OffDutyEmployeeEntity>();

        for (var i = 0; i < numberOfEmployees; i++)
        {
            // Each entry gets fresh GUIDs for its shift key, employee key and department code, and
            // a presence of "notAtWork".
            result.Add(new OffDutyEmployeeEntity
            {
                OffDutyShiftKey = Guid.NewGuid().ToString(),
                IsDeputy = false,
                DisplayDate = displayDate,
                EmployeeKey = Guid.NewGuid().ToString(),
                FirstName = _NameGenerator.GeneratorRandomName(NameType.FirstName),
                MiddleName = _NameGenerator.GeneratorRandomName(NameType.MiddleName),
                LastName = _NameGenerator.GeneratorRandomName(NameType.LastName),
                Initials = string.Empty,
                Nickname = string.Empty,
                Presence = "notAtWork",
                Department = new DepartmentV1
                {
                    Code = Guid.NewGuid().ToString(),
                    Name = "1030",
                    ShortName = "Ortopedisk"
                }
            });
        }

        return result;
    }
    /// <summary>
    /// Each shift draws its column first, because the column name decides the shift code and the
    /// code decides the start time.
    /// </summary>
    private List<WorkingShiftEntity> CreateWorkingShifts(DateTime date, int numberOfShits)
    {
        var result = new List<WorkingShiftEntity>();

        for (var i = 1; i < numberOfShits; i++)
        {
            var column = GenerateRandomColumn();
            var shiftCode = GetShiftCode(column.Name);

            var startTime = GetStartTime(shiftCode, date);

            result.Add(new WorkingShiftEntity
            {
                DisplayDate = date.Date,
                ShiftKey = (i * 2).ToString(),
                Column = column,
                ShiftCode = shiftCode,
                Employee = new EmployeeEntity
                {
                    EmployeeKey = Guid.NewGuid().ToString(),
                    FirstName = _NameGenerator.GeneratorRandomName(NameType.FirstName),
                    Initials = string.Empty,
                    MiddleName = _NameGenerator.GeneratorRandomName(NameType.MiddleName),
                    LastName = _NameGenerator.GeneratorRandomName(NameType.LastName),
                    Nickname = string.Empty,
                    Presence = GenerateRandomPresence()
                },
                Status = GenerateRandomStatus(),
                Department = new DepartmentV1()
                {
                    Code = "",
                    Name = "",
                    ShortName = ""
                },
                Start = new EventDateTimeV1
                {
                    DateTime = startTime
                },
                End = new EventDateTimeV1
                {
                    DateTime = startTime.AddHours(8)
                },
                Group = new GroupEntity
                {
                    Code = "",
                    Name = ""
                },
                Comments = new List<CommentEntity>
                    {
                     new CommentEntity
                     {
                         Code = "1",
                         Comment = ""
                     }
               },
                WorkHours = 8,
                PositionCategory = new PositionCategory()
                {
                    Code = "",
                    Name = ""
                }
            });
        }

        return result;
    }


    /// <summary>
    /// Maps the first letter of a shift code to a start hour on the given day. For example, "A2"
    /// starts at 16:00, "N1" at 23:00, and "D1" at 08:00.
    /// </summary>
    private DateTime GetStartTime(string shiftCode, DateTime date)
    {
        // A null or empty code is passed through unchanged instead of calling Substring, so it
        // matches no case and falls to the default start of 08:00.
        switch (string.IsNullOrEmpty(shiftCode) ? shiftCode : shiftCode.Substring(0, 1))
        {
            case "A":
                return date.Date.AddHours(16);
            case "N":
                return date.Date.AddHours(23);
            case "D":
            default:
                return date.Date.AddHours(8);

        }
    }

    private string GenerateRandomPresence()
    {
        var presences = new[] { "atWork", "leftWork", "notArrived" };
        // The upper bound of Next is exclusive, so each of the three values can be chosen.
        return presences[_Rand.Next(0, presences.Length)];
    }

    private StatusEntity GenerateRandomStatus()
    {
        // Four of the seven entries are "Normal", so about 4 in 7 shifts get that label, and each
        // of the other three comes up about 1 in 7 times.
        var statuses = new[] {
           new StatusEntity
           {
               Code = "",
               Label = "Normal",
               ShortLabel = ""
           },new StatusEntity
           {
               Code = "",
               Label = "Normal",
               ShortLabel = ""
           },
           new StatusEntity
           {
               Code = "",
               Label = "Normal",
               ShortLabel = ""
           }, new StatusEntity
           {
               Code = "",
               Label = "Normal",
               ShortLabel = ""
           },
           new StatusEntity
           {
               Code = "e",
               Label = "Ekstra",
               ShortLabel = "e"
           },
           new StatusEntity
           {
               Code = "o",
               Label = "Overtid",
               ShortLabel = "o"
           },
           new StatusEntity
           {
               Code = "b",
               Label = "Bytte",
               ShortLabel = "b"
           }
        };

        // A new array is built on every call, so each shift receives its own StatusEntity
        // instance.
        return statuses[_Rand.Next(0, statuses.Length)];
    }

    private ColumnEntity GenerateRandomColumn()
    {
        // The three columns carry fixed keys and sort orders of 0, 2 and 9, and their names are
        // the keys that GetShiftCode switches on.
        var column = new[] {
           new ColumnEntity
           {
               ColumnKey = "1111-1111-1111-1111",
               Name = "Dag",
               SortOrder = 0
           },
           new ColumnEntity
           {
               ColumnKey = "2222-2222-2222-2222",
               Name = "Aften",
               SortOrder = 2
           },
           new ColumnEntity
           {
               ColumnKey = "3333-3333-3333-3333",
               Name = "Natt",
               SortOrder = 9
           }
        };

        return column[_Rand.Next(0, column.Length)];
    }

    /// <summary>
    /// Appends 1 or 2 to the column's letter, because Next(1, 3) excludes 3; "Aften" therefore
    /// gives "A1" or "A2". Any other name gives an empty code, which GetStartTime treats as a day
    /// shift.
    /// </summary>
    private string GetShiftCode(string columnName)
    {
        switch (columnName)
        {
            case "Dag":
                return "D" + _Rand.Next(1, 3);
            case "Aften":
                return "A" + _Rand.Next(1, 3);
            case "Natt":
                return "N" + _Rand.Next(1, 3);
            default:
                return string.Empty;
        }
    }
}
