/*
 * Creates a new AbsenceDomainModel on each call, with its absence and calendar services taken from
 * the service provider.
 */
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

public sealed class AbsenceDomainModelFactory : IAbsenceDomainModelFactory
{
    private readonly IServiceProvider _ServiceProvider;

    public AbsenceDomainModelFactory(IServiceProvider serviceProvider)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    public AbsenceDomainModel Create() => ActivatorUtilities.CreateInstance<AbsenceDomainModel>(_ServiceProvider);
}
