/*
 * Base for versioned extra-shift services; a subclass supplies Version and hands the factory to
 * AppDataServiceBase.
 */
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices;

public abstract class ExtraDataServiceBase : AppDataServiceBase
{
    protected abstract String Version { get; }

    protected ExtraDataServiceBase(IAppDataServiceFactory dataServiceFactory) : base(dataServiceFactory) { }
}
