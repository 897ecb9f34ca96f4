/*
 * Creates a new CalloutDomainModel on each call, filling its constructor's arguments from the
 * service provider; it throws if one cannot be resolved.
 */
using LanreRix.UI.Pages.Callouts.Models;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

public sealed class CalloutDomainModelFactory : ICalloutDomainModelFactory
{
    private readonly IServiceProvider _ServiceProvider;

    public CalloutDomainModelFactory(IServiceProvider serviceProvider)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    public CalloutDomainModel Create() => ActivatorUtilities.CreateInstance<CalloutDomainModel>(_ServiceProvider);
}
