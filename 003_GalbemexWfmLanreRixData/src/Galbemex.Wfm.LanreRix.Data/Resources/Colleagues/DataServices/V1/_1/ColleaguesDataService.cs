/*
 * Reads the colleague list from api/v1.1/colleagues through the base class GET helper, with no
 * filtering or sorting of its own, unlike the demo service, which sorts by last name.
 */
using LanguageExt.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.V1._1;

public sealed class ColleaguesDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), IColleaguesDataService
{
    public Task<Result<IEnumerable<ColleaguesEntity>>> GetColleaguesAsync(CancellationToken cancellationToken)
    {
        return GetAsync<IEnumerable<ColleaguesEntity>>($"api/v1.1/colleagues", cancellationToken);        
    }
}
