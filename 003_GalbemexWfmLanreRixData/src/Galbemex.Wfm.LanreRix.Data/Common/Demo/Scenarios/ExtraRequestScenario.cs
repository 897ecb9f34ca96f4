/*
 * Yields a single unprocessed extra request from 08:00 to 16:00 for the non-null department given
 * at construction. The hours are added to dateTime directly, so an input with a time of day shifts
 * both times.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class ExtraRequestScenario : DemoScenarioBase
{
    private readonly Department _Department;

    public ExtraRequestScenario(Department department)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var start = dateTime.AddHours(8);
        var end = dateTime.AddHours(16);
        yield return CreateExtraRequest(_Department, new EventDateTime { DateTime = start },
            new EventDateTime { DateTime = end }, null);
    }
}
