/*
 * Checks the demo absence data service's canned data: the sick-leave codes returned for the given
 * arguments, the child age limit on code 205 and the number of demo children.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Demo;
using AbsenceDemo = Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo.AbsenceDataService;

namespace LanreRix.Tests.Data;

public class DemoDataTests
{
    [Fact]
    public async Task Demo_absence_codes_with_their_child_requirement_and_the_children()
    {
        var absence = new AbsenceDemo(new DemoDataService());

        // Match rethrows a failure, so a failed demo call fails the test with its own exception.
        // The sick codes must come back in the order 200, 201, 205.
        var sickCodes = (await absence.GetAbsenceCodesAsync("SICK", "2010", CancellationToken.None)).Match(c => c.ToList(), e => throw e);
        Assert.Equal(new[] { "200", "201", "205" }, sickCodes.Select(c => c.Code));
        Assert.Equal(12, sickCodes.Single(c => c.Code == "205").ChildRequirement.MaximumAge);
        Assert.Equal(3, (await absence.GetChildrenAsync(CancellationToken.None)).Match(c => c.Count(), e => throw e));
    }
}
