/*
 * Produces a demo scenario containing a single on-call shift for the department fixed at
 * construction.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleOnCallShiftScenario : DemoScenarioBase
{
    private readonly Department _Department;

    public SingleOnCallShiftScenario(Department department)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
    }

    /// <summary>
    /// As an iterator, this builds the shift only on enumeration, and builds it anew each time.
    /// </summary>
    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        yield return CreateOncallShift(_Department, dateTime);
    }
}
