/*
 * Yields a single holiday whose start and end are both the given dateTime, so it has zero length.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class HolidayScenario : DemoScenarioBase
{
    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        yield return CreateHoliday(dateTime, dateTime);
    }
}
