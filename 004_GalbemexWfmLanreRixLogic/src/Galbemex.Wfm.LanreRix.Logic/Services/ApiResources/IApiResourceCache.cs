/*
 * A cache contract whose keys are strings and whose values are sets of strings.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources
{
    using System.Collections.Generic;
    using Galbemex.Wfm.LanreRix.ServiceLayer;

    public interface IApiResourceCache : ICacheWrapper<string, HashSet<string>>
    {
    }
}
