/*
 * Yields one 16:00–22:00 evening shift for the non-null department. CreateShift builds the same
 * shift for any department and date its IPlannedShiftScenario callers pass.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleEveningShiftScenario : DemoScenarioBase, IPlannedShiftScenario
{
    private readonly Department _Department;

    public SingleEveningShiftScenario(Department department)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        yield return CreateShift(_Department, dateTime);
    }

    public EventEntity CreateShift(Department department, DateTime dateTime)
    {
        return CreateEveningShift(department, dateTime);
    }
}
