using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

/// <summary>
/// The implementations shown are iterators, so events are built only when the result is enumerated.
/// </summary>
public interface IDemoScenario
{
    /// <summary>
    /// Creates a scenario based on a date
    /// </summary>
    IEnumerable<EventEntity> CreateScenario(DateTime dateTime);
}
