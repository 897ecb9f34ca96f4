/*
 * Builds a demo scenario of one night shift in a fixed department and an absence request with a
 * fixed absence code. CreateScenario yields the shift first. It then takes the request's time span
 * from that shift and links the request to it by the shift's key.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleNightShiftWithAbsenceRequestScenario : DemoScenarioBase, IPlannedShiftScenario
{
    private readonly Department _Department;
    private readonly AbsenceCodeEntity _AbsenceCode;

    public SingleNightShiftWithAbsenceRequestScenario(Department department, AbsenceCodeEntity absenceCode)
    {
        // The null checks run here, at construction, because checks inside the iterator below
        // would only run once the sequence is enumerated.
        _Department = department ?? throw new ArgumentNullException(nameof(department));
        _AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var shift = CreateShift(_Department, dateTime);
        yield return shift;

        // The request spans the shift's first hour: a shift starting at 22:00 gives a request from
        // 22:00 to 23:00. Value requires the shift start to carry a DateTime.
        var start = shift.Start;
        var end = new EventDateTime { DateTime = start.DateTime.Value.AddHours(1) };
        yield return CreateAbsenceRequest(_Department, _AbsenceCode, start, end, shift.Key);
    }

    public EventEntity CreateShift(Department department, DateTime dateTime)
    {
        return CreateNightShift(department, dateTime);
    }
}
