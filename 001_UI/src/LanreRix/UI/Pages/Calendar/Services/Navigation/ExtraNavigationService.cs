/*
 * Opens the extra request pages. Each method builds a page view model from the owner context, a
 * domain model from the factory, the request data and the caller's callback for calendar event
 * operations, then navigates to the matching page type through the base class. The factory is
 * asked for a domain model once per navigation, so this service holds no domain model of its own
 * between pages.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.Extra.ViewModels;
using LanreRix.UI.Pages.Extra.Pages;
using LanreRix.UI.Pages.Extra.Views;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public sealed class ExtraNavigationService : NavigationServiceBase, IExtraNavigationService
    {
        /// <summary>
        /// Kept for the service's lifetime; only its Create method is used, once per navigation.
        /// </summary>
        private readonly IExtraDomainModelFactory _ExtraDomainModelFactory;

        public ExtraNavigationService(IExtraDomainModelFactory extraDomainModelFactory)
        {
            // A missing factory fails here at construction rather than at the first navigation.
            _ExtraDomainModelFactory = extraDomainModelFactory ?? throw new ArgumentNullException(nameof(extraDomainModelFactory));
        }

        public Task NavigateToCreateExtraRequestPage(IOwnerContext ownerContext, ExtraRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            var viewModel = new CreateExtraRequestViewModel(ownerContext, _ExtraDomainModelFactory.Create(), defaultValues, performedOperations);
            return GoToAsync<CreateExtraRequestPage>(viewModel);
        }

        public Task NavigateToExtraRequestDetailPageAsync(IOwnerContext ownerContext, ExtraRequestEventViewModel extraRequestEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            // Unlike the create and edit pages, the details view model also receives this service
            // itself.
            var viewModel = new ExtraRequestDetailViewModel(ownerContext, _ExtraDomainModelFactory.Create(), this, extraRequestEvent, performedOperations);
            return GoToAsync<ExtraRequestDetailPage>(viewModel);
        }

        public Task NavigateToEditExtraRequestPage(IOwnerContext ownerContext, ExtraRequestEventViewModel extraRequestEvent, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            var viewModel = new EditExtraRequestViewModel(ownerContext, _ExtraDomainModelFactory.Create(), extraRequestEvent, performedOperations);
            return GoToAsync<EditExtraRequestPage>(viewModel);
        }
    }
}
