/*
 * Exposes a fixed demo data set: a calendar that maps integer keys to event-producing scenarios,
 * together with departments, absence code groups, absence codes and children.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Demo.Scenarios;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Common.Demo;

public interface IDemoDataService
{
    Dictionary<int, IDemoScenario> Calendar { get; }
    IEnumerable<Department> Departments { get; }
    IEnumerable<AbsenceCodeGroupEntity> AbsenceGroups { get; }
    IEnumerable<AbsenceCodeEntity> AbsenceCodes { get; }
    IEnumerable<ChildEntity> Children { get; }
}
