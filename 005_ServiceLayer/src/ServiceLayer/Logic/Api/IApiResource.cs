/*
 * Identifies an API resource by key and version, checked through IApiResourceService.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
public interface IApiResource
{
    string Key { get; }
    string Version { get; }
}
