/*
 * Implements IDemoScenario with an iterator that yields no events for any date.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal sealed class EmptyDemoScenario : IDemoScenario
{
    public IEnumerable<EventEntity> CreateScenario(DateTime dateTime)
    {
        yield break;
    }
}
