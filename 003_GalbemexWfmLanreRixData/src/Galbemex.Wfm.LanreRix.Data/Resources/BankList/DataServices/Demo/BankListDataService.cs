/*
 * Returns a fixed list of six employee banks built in memory instead of calling a remote endpoint,
 * using the V2.1 interface and bank entity shapes. Hours, shift, day, point and custom units
 * appear, and the balances include negative values, so callers see a spread of bank types. Each
 * call builds a new list, so changes a caller makes to the entries do not carry over to later
 * calls.
 */
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.V2._1;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.Demo;
// Service that provides demo employee banks
public sealed class BankListDataService : IBankListDataService
{
    /// <summary>
    /// Builds the list inline, turns it into an IEnumerable and converts it with ToTaskResult into
    /// the Task of Result that the interface requires. No work is awaited, and this method has no
    /// path that produces a failed Result.
    /// </summary>
    public Task<Result<IEnumerable<BankEntity>>> GetBankListAsync(CancellationToken cancellationToken)
        => new List<BankEntity>()
        {
            new ()
            {
                // The first two entries share this Key and differ in department and balance, so
                // Key alone does not tell them apart. Banks that have no department use empty
                // strings for both department fields.
                Key = "3e960206-9313-4e19-97fe-477be8263dea",
                Balance = 15.55,
                DepartmentCode = "1000",
                DepartmentName= "Avdeling 1000",
                Name = "Avspasering",
                Type = "Avspasering",
                Unit = "Timer",
                UnitType = "hours",
            },
            new ()
            {
                Key = "3e960206-9313-4e19-97fe-477be8263dea",
                Balance = -4.20,
                DepartmentCode = "2000",
                DepartmentName= "Avdeling 2000",
                Name = "Avspasering",
                Type = "Avspasering",
                Unit = "Timer",
                UnitType = "hours",
            },
            new()
            {
                Key = "04fdb5a5-0bc0-46c4-8861-8542b1a1dca1",
                Balance = -12,
                DepartmentCode = string.Empty,
                DepartmentName = string.Empty,
                Name = "Ferie - vakter",
                Type = "Ferie - vakter",
                Unit = "Vakter",
                UnitType = "shifts",
            },
            new()
            {
                Key = "bbeff4b4-72c0-41ee-9e02-aec17d0ad629",
                Balance = 13,
                DepartmentCode = string.Empty,
                DepartmentName = string.Empty,
                Name = "Ferie 6 dgr/uke",
                Type = "Ferie 6 dgr/uke",
                Unit = "Dager",
                UnitType = "days",
            },
            new()
            {
                Key = "1838ca55-44be-4321-ab17-858f9b3468b6",
                Balance = 10,
                DepartmentCode = string.Empty,
                DepartmentName = string.Empty,
                Name = "Veto",
                Type = "Veto",
                Unit = "Poeng",
                UnitType = "points",
            },
            new()
            {
                Key = "e44957fb-3b3e-4fc8-a2b4-2895fd6338da",
                Balance = 6,
                DepartmentCode = string.Empty,
                DepartmentName = string.Empty,
                Name = "Egendefinert bank",
                Type = "Custom",
                Unit = "uker",
                UnitType = "custom",
            },
        }.AsEnumerable()
        .ToTaskResult();
}
