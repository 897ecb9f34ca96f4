/*
 * Chooses which configuration implementation serves a request. In Demo state the demo service is
 * returned without contacting the server. Otherwise the about service is asked for the "config"
 * resource versions, and version 1.1 is used only if one of them matches exactly. The demo service
 * is the only dependency that may be absent at construction.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.About;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Config.Factories
{
    public sealed class ConfigServiceFactory : IConfigServiceFactory
    {
        private readonly IAboutService _AboutService;
        private readonly Demo.IConfigService? _DemoService;
        private readonly V1.IConfigService _V1;
        private readonly V1._1.IConfigService _V11;
        private readonly IAppStates _AppStates;

        public ConfigServiceFactory(IAppStates appStates,
            IAboutService aboutService,
            Demo.IConfigService? demoService,
            V1.IConfigService v1,
            V1._1.IConfigService v11)
        {
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _AboutService = aboutService ?? throw new ArgumentNullException(nameof(aboutService));
            _V1 = v1 ?? throw new ArgumentNullException(nameof(v1));
            _V11 = v11 ?? throw new ArgumentNullException(nameof(v11));
            _DemoService = demoService;
        }

        public async Task<IConfigService> Create(CancellationToken cancellationToken)
        {
            // The demo check comes first, so in Demo state no version lookup is made at all.
            if(_AppStates.CurrentState == AppState.Demo)
            {
                return _DemoService!;
            }

            var aboutResources = await _AboutService.GetResourceVersionsAsync("config");

            // A missing response or a missing version list both fall back to version 1 instead of
            // failing.
            if(aboutResources?.ResourceVersions is null)
            {
                return _V1;
            }

            // This is an exact string match: versions ["1.0", "1.1"] select 1.1, while ["1.0"] or
            // ["1.10"] fall through to version 1.
            var isV11 = aboutResources.ResourceVersions.Any(r => r.VersionString == "1.1");

            return isV11 ? _V11 : _V1;
        }
    }
}
