/*
 * Holds one available shift as a calendar event. The base EventModelBase receives the key, the
 * shift code, a "Code - Name" department text, the start and end, a fixed false flag, a new empty
 * dictionary and the optional parent keys. This class keeps all the shift details as its own
 * properties. Every property is fixed at construction except YesPlease and YesPleaseComment, which
 * can be changed afterwards.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;

public class AvailableShiftEventModelBase : EventModelBase
{
    /// <summary>
    /// parentKeys defaults to null and goes straight to the base. AvailableShiftModelFactory never
    /// passes it, so its models always use the default.
    /// </summary>
    public AvailableShiftEventModelBase(
        UniqueKey shiftKey,
        DateTime start,
        DateTime end,
        string shiftCode,
        Department department,
        bool yesPlease,
        string? yesPleaseComment,
        double numberHoursToBank,
        PositionCategory positionCategory,
        double workHours,
        bool isCombinationShift,
        bool isJourShift,
        ShiftGroup group,
        bool isOverlappingWithExistingShifts,
        bool isOverlappingWithOwnAbsences,
        string shiftCategory,
        string remark,
        IEnumerable<UniqueKey>? parentKeys = null
        )
        : base(shiftKey,
              shiftCode,
              $"{department.Code} - {department.Name}",
              start,
              end,
              false,
              new Dictionary<string, object>(),
              parentKeys)
    {
        ShiftKey = shiftKey;
        ShiftCode = shiftCode;
        Department = department;
        YesPlease = yesPlease;
        YesPleaseComment = yesPleaseComment;
        NumberHoursToBank = numberHoursToBank;
        PositionCategory = positionCategory;
        WorkHours = workHours;
        IsCombinationShift = isCombinationShift;
        IsJourShift = isJourShift;
        Group = group;
        IsOverlappingWithExistingShifts = isOverlappingWithExistingShifts;
        IsOverlappingWithOwnAbsences = isOverlappingWithOwnAbsences;
        ShiftCategory = shiftCategory;
        Remark = remark;
    }

    public UniqueKey ShiftKey { get; }

    public string ShiftCode { get; }
    public string ShiftCategory { get; }
    public string Remark { get; }

    public Department Department { get; }

    /// <summary>
    /// Settable, unlike the other shift fields, so code holding a model can change the yes-please
    /// state in place.
    /// </summary>
    public bool YesPlease { get; set; }

    public string? YesPleaseComment { get; set; }

    public double NumberHoursToBank { get; }

    public PositionCategory PositionCategory { get; }

    public double WorkHours { get; }

    public bool IsCombinationShift { get; }
    public bool IsJourShift { get; }

    public ShiftGroup Group { get; }

    public bool IsOverlappingWithExistingShifts { get; }

    public bool IsOverlappingWithOwnAbsences { get; }
}
