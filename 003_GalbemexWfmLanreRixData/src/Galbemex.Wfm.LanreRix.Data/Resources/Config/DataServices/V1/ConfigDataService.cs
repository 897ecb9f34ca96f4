/*
 * Version 1 configuration client; all behaviour comes from ConfigDataServiceBase, and the only
 * override sets Version to v1.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1._1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1;

public sealed class ConfigDataService(IAppDataServiceFactory dataServiceFactory) : ConfigDataServiceBase(dataServiceFactory), IConfigDataService
{
    protected override string Version => "v1";
}
