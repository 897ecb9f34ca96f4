/*
 * Declares a single asynchronous call that returns the colleague entities as a LanguageExt Result,
 * given only a cancellation token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.V1._1;

public interface IColleaguesDataService
{
    
    Task<Result<IEnumerable<Entities.V1._1.ColleaguesEntity>>> GetColleaguesAsync(CancellationToken cancellationToken);
}
