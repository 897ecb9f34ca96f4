/*
 * Holds a settable map from string keys to string sets, with no logic of its own.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources
{
    using System.Collections.Generic;
    using Galbemex.Wfm.LanreRix.ServiceLayer;

    internal sealed class ApiResourceCache : IApiResourceCache
    {
        public Dictionary<string, HashSet<string>> Cache { get; set; }
    }
}
