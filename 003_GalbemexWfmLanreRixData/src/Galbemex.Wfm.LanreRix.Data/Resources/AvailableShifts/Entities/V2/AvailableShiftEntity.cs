namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V2;

public sealed class AvailableShiftEntity
{
    /// <summary>
    /// The available shifts unique identifier.
    /// </summary>
    public string ShiftKey { get; set; }

    /// <summary>
    /// The available shift's start date.
    /// </summary>
    public Common.Entities.EventDateTime Start { get; set; }

    /// <summary>
    /// The available shift's end date.
    /// </summary>
    public Common.Entities.EventDateTime End { get; set; }

    /// <summary>
    /// The shift code
    /// </summary>
    public string ShiftCode { get; set; }

    /// <summary>
    /// The department connected to the available shift.
    /// </summary>
    public Department Department { get; set; }

    /// <summary>
    /// The employee can specify this value as yes if he wants to fill this shift
    /// </summary>
    public bool YesPlease { get; set; }

    /// <summary>
    /// If a comment has been applied, this will be the value.
    /// </summary>
    public string YesPleaseComment { get; set; }

    /// <summary>
    /// Only visible and editeable if the setting UseYesPleaseBanker is set to TRUE.
    /// This value tells how many hours will be calculated to the employees "Yes Please"-bank.
    /// </summary>
    public double NumberHoursToBank { get; set; }

    /// <summary>
    /// The position category that should apply on the available shift.
    /// </summary>
    public PositionCategory PositionCategory { get; set; }

    /// <summary>
    /// Number of work hours for this available shift.
    /// </summary>
    public double WorkHours { get; set; }

    /// <summary>
    /// If the available shift is a combination shift. Combination shifts has a part before and after a rest period.
    /// </summary>
    public bool IsCombinationShift { get; set; }

    /// <summary>
    /// Defines what category this shifts belongs to.
    /// </summary>
    public string ShiftCategory { get; set; }

    /// <summary>
    /// If the available shift is a "jour"-shift that activates meal benefit for employee.
    /// </summary>
    public bool IsJourShift { get; set; }

    /// <summary>
    /// The shift group that the available shift is related to.
    /// </summary>
    public ShiftGroup Group { get; set; }

    /// <summary>
    /// If the available shift is overlapping with one or more existing shifts.
    /// If we allow overlapping existing shifts in the answer, the client needs to use the value to inform the employee.
    /// </summary>
    public bool IsOverlappingWithExistingShifts { get; set; }

    /// <summary>
    /// If the available shift is overlapping with one or more existing absences.
    /// </summary>
    public bool IsOverlappingWithOwnAbsences { get; set; }
}
