/*
 * Picks the about service for a request. It returns the demo service while the app is in the Demo
 * or Stopped state. Otherwise it uses V1.1 when the V1 service reports that the "about" resource
 * supports version 1.1, and falls back to V1. Outside those two states, each Create makes a V1
 * call to perform this check.
 */
using System.Linq;

using Galbemex.Wfm.LanreRix.Logic.About.Models;

using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.About.Factories;

public sealed class AboutServiceFactory
    :
        IAboutServiceFactory
{
    private readonly Demo.IAboutService _Demo;
    private readonly V1.IAboutService _V1;
    private readonly V1._1.IAboutService _V11;
    private readonly IAppStates _AppStates;

    public AboutServiceFactory(
        IAppStates appStates,
        Demo.IAboutService demo,
        V1.IAboutService v1,
        V1._1.IAboutService v11
    )
    {
        _Demo = demo ?? throw new ArgumentNullException(nameof(demo));
        _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
        _V11 = v11 ?? throw new ArgumentNullException(nameof(v11));
        _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        _Demo = demo;
    }

    public async Task<IAboutService> Create(CancellationToken cancellationToken)
    {
        if (_AppStates.CurrentState == AppState.Demo || _AppStates.CurrentState == AppState.Stopped)
        {
            return _Demo;
        }

        AboutResourceModel? model = await _V1.GetResourceVersionsAsync("about");

        // A null model, or no entry whose VersionString is "1.1", gives false. For example,
        // versions "1.0" and "1.1" give true.
        bool isSupported = model?.ResourceVersions.Any(r => r.VersionString == "1.1") == true;

        return isSupported
            ? _V11
            : _V1;
    }
}
