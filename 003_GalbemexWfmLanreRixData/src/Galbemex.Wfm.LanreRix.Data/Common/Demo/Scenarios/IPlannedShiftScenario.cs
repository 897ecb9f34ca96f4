/*
 * Marks demo scenarios that can also build one shift event for a given department and date.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;

internal interface IPlannedShiftScenario : IDemoScenario
{
    EventEntity CreateShift(Department department, DateTime dateTime);
}
