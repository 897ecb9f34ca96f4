/*
 * Yields an 08:00–16:00 day shift. When showWholeDayAsShift is false, it also yields two tasks
 * covering the shift's first and last two hours; the default of true yields only the shift.
 * CreateShift serves IPlannedShiftScenario and uses the department passed in, not the stored one.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class SingleDayShiftScenario : DemoScenarioBase, IPlannedShiftScenario
{
    private readonly bool _AddTasks;
    private readonly Department _Department;

    public SingleDayShiftScenario(Department department, bool showWholeDayAsShift = true)
    {
        _Department = department ?? throw new ArgumentNullException(nameof(department));
        _AddTasks = !showWholeDayAsShift;
    }

    public override IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        var shift = CreateShift(_Department, dateTime);
        yield return shift;
        if (!_AddTasks)
            yield break;

        var tasks = CreateTasks(shift);
        foreach (var eventEntity in tasks)
        {
            yield return eventEntity;
        }
    }

    public EventEntity CreateShift(Department department, DateTime dateTime)
    {
        return CreateDayShift(department, dateTime);
    }
}
