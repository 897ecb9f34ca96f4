/*
 * Version 1.1 configuration client that differs from version 1 only in its Version string, v1.1.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1._1;

public sealed class ConfigDataService(IAppDataServiceFactory dataServiceFactory) : ConfigDataServiceBase(dataServiceFactory), IConfigDataService
{
    protected override string Version => "v1.1";
}
