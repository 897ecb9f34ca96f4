/*
 * Holds a resource's versions, copied into a new list at construction so later changes to the
 * source are not seen.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.About.Models;

public sealed class AboutResourceModel
{
    public AboutResourceModel(IEnumerable<ResourceVersionEntity> resourceVersions)
    {
        ResourceVersions = resourceVersions.ToList();
    }

    public IEnumerable<ResourceVersionEntity> ResourceVersions { get; }
}
