using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.About.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.V1._1;

/// <summary>
/// Only GetCompanyNameAsync accepts a cancellation token; callers cannot cancel the other two calls
/// through this interface.
/// </summary>
public interface IAboutDataService
{
    /// <summary>
    /// Gets information about the server the app communicates with
    /// </summary>
    Task<Result<AboutEntity?>> GetAboutAsync();

    /// <summary>
    /// Gets the companyname that belongs to the device connection
    /// </summary>
    Task<Result<string?>> GetCompanyNameAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Gets all resource versions connected to the server
    /// </summary>
    Task<Result<AboutResourceEntity?>> GetResourceVersionsAsync(string resourceName);
}
