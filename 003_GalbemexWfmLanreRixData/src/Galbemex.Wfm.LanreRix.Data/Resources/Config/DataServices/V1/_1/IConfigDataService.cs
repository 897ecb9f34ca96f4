/*
 * Declares asynchronous configuration reads: a feature map keyed by string with untyped values, a
 * default-values entity, and the accessible departments, each wrapped in a LanguageExt Result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1._1;

public interface IConfigDataService
{
    public Task<Result<Dictionary<string, object>>> GetFeaturesAsync(CancellationToken cancellationToken);

    public Task<Result<DefaultValueEntity>> GetDefaultValuesAsync(CancellationToken cancellationToken);

    public Task<Result<IEnumerable<Department>>> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken);
}
