/*
 * Fetches feature settings as a dictionary of string names to untyped object values, wrapped in a
 * Result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1;

public interface IConfigDataService
{
    public Task<Result<Dictionary<string, object>>> GetFeaturesAsync(CancellationToken cancellationToken);
}
