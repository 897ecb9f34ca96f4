/*
 * Builds the application shell by creating a domain model from the injected config and
 * availability services, a view model over that domain model, and the shell over that view model.
 * Each Create call returns a new shell with its own domain model and view model; only the two
 * services are shared.
 */
using System;
using LanreRix.UI.MainShell.DomainModels;
using LanreRix.UI.MainShell.ViewModels;
using LanreRix.Services.Availability;
using Galbemex.Wfm.LanreRix.Logic.Config;

namespace LanreRix.UI.MainShell.Factories
{
    public class AppShellFactory : IAppShellFactory
    {
        private readonly IConfigService _ConfigService;
        private readonly IPageAvailability _PageAvailability;

        public AppShellFactory(IConfigService configService, IPageAvailability pageAvailability)
        {
            // Both services are required up front because every shell built later depends on them.
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
            _PageAvailability = pageAvailability ?? throw new ArgumentNullException(nameof(pageAvailability));
        }

        public AppShell Create()
        {
            var domainModel = new AppShellDomainModel(_ConfigService, _PageAvailability);
            var viewModel = new AppShellViewModel(domainModel);
            return new AppShell(viewModel);
        }
    }
}
