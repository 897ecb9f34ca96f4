/*
 * Follows the same pattern as the callout registration scenario, but the linked 22:00–23:00 event
 * is a callout request. It is yielded after the on-call shift, and only for dates at or before
 * midnight today.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class OnCallShiftWithCalloutRequestsScenario : DemoScenarioBase
{
    private readonly Department _Department;

    public OnCallShiftWithCalloutRequestsScenario(Department department)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var shift = CreateOncallShift(_Department, dateTime);
        yield return shift;
        if (dateTime > DateTime.Today)
            yield break;

        yield return CreateCalloutRequestEvent(_Department, dateTime, 22, 23, shift);
    }
}
