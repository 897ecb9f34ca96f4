/*
 * Merges several scenarios into one by lazily concatenating their events for the same date. The
 * order of constructor arguments and the event order within each scenario are kept.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class ScenarioCollection : IDemoScenario
{
    private readonly IDemoScenario[] _Scenarios;

    public ScenarioCollection(params IDemoScenario[] scenarios)
    {
        _Scenarios = scenarios;
    }

    public IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        return _Scenarios.SelectMany(scenario => scenario.CreateScenario(dateTime));
    }
}
