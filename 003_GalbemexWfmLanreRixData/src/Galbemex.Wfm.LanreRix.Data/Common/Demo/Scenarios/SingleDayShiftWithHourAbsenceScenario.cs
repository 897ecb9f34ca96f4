/*
 * Yields a day shift and an hour absence linked to it. The four hours are supplied at construction
 * and applied as offsets from dateTime.Date, so any time of day in the input is ignored. The shift
 * wraps to the next day when its end is not after its start, but the absence times are used as
 * computed: hours 10 and 12 give 10:00–12:00. CreateShift applies the stored shift hours to any
 * department and date it receives.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleDayShiftWithHourAbsenceScenario : DemoScenarioBase, IPlannedShiftScenario
{
    private readonly Department _Department;
    private readonly AbsenceCodeEntity _AbsenceCode;
    private readonly int _ShiftStart;
    private readonly int _ShiftEnd;
    private readonly int _AbsenceStart;
    private readonly int _AbsenceEnd;

    public SingleDayShiftWithHourAbsenceScenario(Department department, AbsenceCodeEntity absenceCode, int shiftStart,
        int shiftEnd, int absenceStart,
        int absenceEnd)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
        _AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
        _ShiftStart = shiftStart;
        _ShiftEnd = shiftEnd;
        _AbsenceStart = absenceStart;
        _AbsenceEnd = absenceEnd;
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var shift = CreateShift(_Department, dateTime.Date);
        yield return shift;
        var absent =
            CreateHourAbsence(_Department, _AbsenceCode, dateTime.Date.AddHours(_AbsenceStart),
                dateTime.Date.AddHours(_AbsenceEnd), shift);
        yield return absent;
    }

    public EventEntity CreateShift(Department department, DateTime dateTime)
    {
        return CreateDayShift(department, dateTime, _ShiftStart, _ShiftEnd);
    }
}
