/*
 * Creates a new CreateExtraRequestDomainModel on each call, with its extra and calendar services
 * resolved from the service provider.
 */
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

public sealed class ExtraDomainModelFactory : IExtraDomainModelFactory
{
    private readonly IServiceProvider _ServiceProvider;

    public ExtraDomainModelFactory(IServiceProvider serviceProvider)
    {
        _ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
    }

    public CreateExtraRequestDomainModel Create() => ActivatorUtilities.CreateInstance<CreateExtraRequestDomainModel>(_ServiceProvider);
}
