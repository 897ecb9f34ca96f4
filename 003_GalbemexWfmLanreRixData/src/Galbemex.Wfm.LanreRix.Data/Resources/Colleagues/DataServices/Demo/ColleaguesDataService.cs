/*
 * Demo colleague list that builds fifty made-up entries from fixed name lists instead of calling
 * the server, then sorts them by last name.
 */
using Newtonsoft.Json;
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.V1._1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.Demo;

public sealed class ColleaguesDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), IColleaguesDataService, V1._1.IColleaguesDataService
{
    public Task<Result<IEnumerable<ColleaguesEntity>>> GetColleaguesAsync(CancellationToken cancellationToken)
    {
        var items = new List<ColleaguesEntity>();
        items.AddRange(CreatePhoneListEntries());
        // OrderBy is a stable sort, so entries that share a last name keep the order they were
        // generated in; each call draws a new random list.
        return items.OrderBy(p => p.LastName).ToList().AsEnumerable().ToTaskResult();
    }

    private IEnumerable<ColleaguesEntity> CreatePhoneListEntries()
    {
        // Every generated entry gets these same two phone strings.
        var mobilePhone = "90000000";
        var workPhone = "40000000";

        var firstNames = new List<string>() { "Aksel", "Brit", "Cato", "Dagny", "Eirik", "Frida", "Gunnar", "Hilde", "Ivar", "Janne", "Knut", "Laila", "Magnus", "Nora", "Oskar", "Pia", "Roar", "Siri", "Tor", "Vera" };
        var lastNames = new List<string>() { "Berg", "Dahl", "Eide", "Fossum", "Gran", "Holm", "Lie", "Moen", "Nes", "Ruud", "Sand", "Tveit", "Vik", "Alm", "Brekke", "Moen", "Lund", "Myhre", "Foss", "Eng" };
        for (int i = 0; i < 50; i++)
        {
            // The upper bound of Next is exclusive, so with twenty names the index runs from 0 to
            // 19 and never goes out of range; the draws are independent, so repeated full names
            // can occur.
            int firstNameIndex = Random.Shared.Next(0, firstNames.Count);
            int lastNameIndex = Random.Shared.Next(0, lastNames.Count);            

            // MiddleName and NickName are never set here and stay null.
            yield return new ColleaguesEntity { FirstName = firstNames[firstNameIndex], LastName = lastNames[lastNameIndex], MobilePhone = mobilePhone, WorkPhone = workPhone };
        }
    }    
}
