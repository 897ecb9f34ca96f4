/*
 * Registers each dependency group into the builder's service collection in a fixed order, and
 * returns the same builder so startup calls can chain.
 */
using LanreRix.Configurations;
using Galbemex.Wfm.LanreRix.Logic.Configuration;

namespace LanreRix.ExtensionMethods;

public static class ServicesExtensions
{
    public static MauiAppBuilder RegisterServices(this MauiAppBuilder builder)
    {
        // Two different ServiceDependency classes are in scope, so both are fully qualified.
        Galbemex.Wfm.LanreRix.Logic.Configuration.ServiceDependency.Register(builder.Services);
        DataServiceDependency.Register(builder.Services);
        LanreRix.Configurations.ServiceDependency.Register(builder.Services);
        ViewDependency.Register(builder.Services);
        MessageHandlerDependency.Register(builder.Services);

        return builder;
    }
}
