/*
 * Holds ApiGatVersion, which may be null, and a required map from resource name to version
 * strings. The map is kept by reference, not copied.
 */
namespace Galbemex.Wfm.LanreRix.Logic.About.Models;

public sealed class AboutModel
{
    public AboutModel(string apiGatVersion, IDictionary<string, string[]> apiResourceVersions)
    {
        ApiGatVersion = apiGatVersion;
        ApiResourceVersions = apiResourceVersions ?? throw new ArgumentNullException(nameof(apiResourceVersions));
    }

    public string? ApiGatVersion { get; }

    public IDictionary<string, string[]> ApiResourceVersions { get; }
}
