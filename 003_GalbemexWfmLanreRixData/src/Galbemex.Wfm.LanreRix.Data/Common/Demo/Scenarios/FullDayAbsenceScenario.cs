/*
 * Yields one full-day absence that starts on the given date and spans numberOfDays calendar dates.
 * The end is dateTime plus numberOfDays minus one, so 3 days from the 10th end on the 12th and
 * store absenceCalendarDays 2. The department and absence code must not be null.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class FullDayAbsenceScenario : DemoScenarioBase
{
    private readonly Department _Department;
    private readonly AbsenceCodeEntity _AbsenceCode;
    private readonly int _NumberOfDays;

    public FullDayAbsenceScenario(Department department, AbsenceCodeEntity absenceCode, int numberOfDays)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
        _AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
        _NumberOfDays = numberOfDays;
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        yield return CreateFullDayAbsence(_Department, _AbsenceCode, dateTime,
            dateTime.AddDays(_NumberOfDays - 1));
    }
}
