/*
 * Yields, in order, a 07:00–15:00 day shift, a full-day absence linked to it and a 16:00–22:00
 * evening shift. The absence is built from 07:00 and 15:00 on dateTime.Date, but
 * CreateFullDayAbsence keeps only the date, so absenceCalendarDays is 0. The shifts add hours to
 * dateTime itself. The four hour fields are fixed in the constructor.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleDayMultipleShiftScenarioWithAbsenceOnOneShift : DemoScenarioBase
{
    private readonly Department _Department;
    private readonly AbsenceCodeEntity _AbsenceCode;
    private readonly int _ShiftStart;
    private readonly int _ShiftEnd;
    private readonly int _AbsenceStart;
    private readonly int _AbsenceEnd;

    public SingleDayMultipleShiftScenarioWithAbsenceOnOneShift(Department post1Department, AbsenceCodeEntity absenceCode)
    {
        _Department = post1Department;
        _AbsenceCode = absenceCode;
        _ShiftStart = 7;
        _ShiftEnd = 15;
        _AbsenceStart = 7;
        _AbsenceEnd = 15;
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var shift1 = CreateDayShift(_Department, dateTime, _ShiftStart, _ShiftEnd);
        yield return shift1;
        var absent =
            CreateFullDayAbsence(_Department, _AbsenceCode, dateTime.Date.AddHours(_AbsenceStart),
                dateTime.Date.AddHours(_AbsenceEnd), shift1);
        yield return absent;
        var shift2 = CreateEveningShift(_Department, dateTime);
        yield return shift2;
    }
}
