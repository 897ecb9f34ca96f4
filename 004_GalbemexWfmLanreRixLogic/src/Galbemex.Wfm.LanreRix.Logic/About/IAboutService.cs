/*
 * Asynchronously reads the about information, the company name and the version details of a named
 * resource.
 */
using Galbemex.Wfm.LanreRix.Logic.About.Models;

namespace Galbemex.Wfm.LanreRix.Logic.About;

public interface IAboutService
{
    Task<AboutModel?> GetAboutAsync();

    Task<string?> GetCompanyNameAsync(CancellationToken cancellationToken);

    Task<AboutResourceModel?> GetResourceVersionsAsync(string resourceName);
}
