/*
 * Generates demo available shifts and keeps every generated shift in a static list shared by all
 * instances. The yes-please methods search that list by ShiftKey and change shifts in place, so a
 * key is only found after a listing has produced it. Each listing creates new shifts with fresh
 * GUID keys and appends them, so repeated calls over the same range grow the list rather than
 * replace earlier shifts. YesPlease, its comment and the remark are random for each shift.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V3;
using V3_1 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.V3._1;
using Department = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.Department;

namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.Demo;

public sealed class AvailableShiftsDataService : IAvailableShiftsDataService, V3_1.IAvailableShiftsDataService
{
    private static readonly List<AvailableShiftEntity> _AvailableShifts = new();

    public Task<Result<IEnumerable<AvailableShiftEntity>>> GetAvailableShifts(DateTime start, DateTime end, CancellationToken cancellationToken)
    {
        var shiftsEntities = new List<AvailableShiftEntity>();
        // The walk starts at midnight of start but compares against end untouched. Start Monday
        // 10:00 with end Wednesday 00:00 gives Monday and Tuesday, while end Wednesday 09:00 also
        // includes Wednesday.
        for (var date = start.Date; date < end; date = date.AddDays(1))
        {
            var dateDayOfWeek = date.DayOfWeek;
            shiftsEntities.Add(GetAvailableShiftEntity(dateDayOfWeek, date));
        }

        _AvailableShifts.AddRange(shiftsEntities);
        return shiftsEntities.AsEnumerable().ToTaskResult();
    }

    public Task<Result<AvailableShiftEntity>> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
		// An unknown key passes null to ToTaskResult.
		return _AvailableShifts.FirstOrDefault(a => a.ShiftKey == shiftKey).ToTaskResult();
    }

	public Task<Result<AvailableShiftEntity>> DeleteYesPlease(string shiftId, CancellationToken cancellationToken)
    {
        var shift = _AvailableShifts.FirstOrDefault(a => a.ShiftKey == shiftId);
        if (shift != null)
        {
			shift.YesPlease = false;
			shift.YesPleaseComment = string.Empty;
		}

        return shift.ToTaskResult();
	}

	public Task<Result<AvailableShiftEntity>> ConfirmYesPlease(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
	{
        var shift = _AvailableShifts.FirstOrDefault(a => a.ShiftKey == shiftId);
		// An unknown key returns a default Result instead of passing null through ToTaskResult, as
		// DeleteYesPlease does.
		if (shift == null)
			return Task.FromResult<Result<AvailableShiftEntity>>(default);

		shift.YesPlease = true;
		shift.YesPleaseComment = yesPleaseComment;
		return shift.ToTaskResult();
	}
	
	public Task<Result<AvailableShiftEntity>> UpdateYesPlease(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
	{
		// DeleteYesPlease is not async, so it has already reset the flag and comment when it
		// returns. The discarded task therefore leaves nothing pending, and ConfirmYesPlease then
		// sets the new values.
		_ = DeleteYesPlease(shiftId, cancellationToken);
		return ConfirmYesPlease(shiftId, yesPleaseComment, cancellationToken);
	}

	private AvailableShiftEntity GetAvailableShiftEntity(DayOfWeek dateDayOfWeek, DateTime date)
    {
        // Sundays get a 15:00–23:00 shift with code A in department P2A. Every other day gets
        // 08:00–16:00 with code D in P3.
        if (dateDayOfWeek == DayOfWeek.Sunday)
        {
            return CreateAvailableShift(date, 15, 23, "A", "P2A", "Post 2a");
        }

        return CreateAvailableShift(date, 8, 16, "D", "P3", "Post 3");
    }

    /// <summary>
    /// Start and end are hours added to the walked midnight date. ShortName takes the first two
    /// characters of departmentName, so the name must be at least two long ("Post 2a" gives "Po").
    /// ShiftCategory picks one value for code D and the other for any other code.
    /// </summary>
    private AvailableShiftEntity CreateAvailableShift(DateTime date, int fromHour, int toHour, string shiftCode, string depCode, string departmentName)
    {
        return new AvailableShiftEntity
        {
            ShiftKey = Guid.NewGuid().ToString(),
            Start = new EventDateTime { DateTime = date.AddHours(fromHour) },
            End = new EventDateTime { DateTime = date.AddHours(toHour) },
            ShiftCode = shiftCode,
            Department = new Department
            {
                Code = depCode,
                Name = departmentName,
                ShortName = departmentName.Substring(0, 2)
            },
            YesPlease = GenerateRandomBoolean(),
           
            YesPleaseComment = GenerateRandomBoolean() ? "Kommentar" : "",
            NumberHoursToBank = 5,
            PositionCategory = new PositionCategory { Code = "S", Name = "Sykepleier" },
            WorkHours = 8,
            IsCombinationShift = false,
            ShiftCategory = shiftCode == "D" ? "Dagvakt" : "Kveldsvakt",
            IsJourShift = false,
            Group = new ShiftGroup { Code = Guid.NewGuid().ToString(), Name = "Nyre" },
            IsOverlappingWithExistingShifts = false,
            IsOverlappingWithOwnAbsences = false,
            Remark = GenerateRandomBoolean() ? "Merknad på vakt" : string.Empty,
        };
    }

    private bool GenerateRandomBoolean()
    {
        // Next(10) returns 0 to 9, and values 0 to 4 count as true, so each call is true about
        // half the time. A new Random is created on every call.
        var randomInt = new Random().Next(10);
        return randomInt < 5;
    }
}
