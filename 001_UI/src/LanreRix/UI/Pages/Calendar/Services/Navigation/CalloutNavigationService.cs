/*
 * Opens the callout pages of the calendar: each method builds a view model from the given events,
 * hands it to the base class's GoToAsync with the matching page type, and returns that same
 * instance to the caller once the await completes. The detail and creation view models for callout
 * requests share one domain model held by the service.
 */
using System.Collections.Generic;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Callouts.Models;
using LanreRix.UI.Pages.Callouts.ViewModels;
using LanreRix.UI.Pages.Callouts.Views;
using LanreRix.UI.Pages.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public sealed class CalloutNavigationService : NavigationServiceBase, ICalloutNavigationService
    {
        /// <summary>
        /// Created once per service, so every request detail and creation page opened through this
        /// instance works on the same domain model.
        /// </summary>
        private readonly CalloutDomainModel _CalloutDomainModel;

        public CalloutNavigationService( ICalloutDomainModelFactory calloutDomainModelFactory )
        {
            _CalloutDomainModel = calloutDomainModelFactory.Create();
        }

        /// <summary>
        /// The planned callout detail view model gets no domain model, only the events and owner
        /// context.
        /// </summary>
        public async System.Threading.Tasks.Task<PlannedCalloutDetailViewModel> NavigateToPlannedCalloutDetailPageAsync( IOwnerContext ownerContext, PlannedCalloutEventViewModel plannedCalloutEvent, PlannedShiftEventViewModel parentEvent )
        {
            var viewModel = new PlannedCalloutDetailViewModel( plannedCalloutEvent, parentEvent, ownerContext );
            await GoToAsync<PlannedCalloutDetailPage>( viewModel );
            return viewModel;
        }

        /// <summary>
        /// The performedOperations callback is passed to the view model unchanged.
        /// </summary>
        public async System.Threading.Tasks.Task<CalloutRequestDetailViewModel> NavigateToCalloutRequestDetailPageAsync( IOwnerContext ownerContext, CalloutRequestEventViewModel calloutRequestIEvent, PlannedShiftEventViewModel parentEvent, System.Action<IEnumerable<Calendar.EventOperations.CalendarEventOperation>> performedOperations )
        {
            var viewModel = new CalloutRequestDetailViewModel( _CalloutDomainModel, calloutRequestIEvent, parentEvent, performedOperations, ownerContext );
            await GoToAsync<CalloutRequestDetailPage>( viewModel );
            return viewModel;
        }

        /// <summary>
        /// The owner context is not passed to the creation view model.
        /// </summary>
        public async System.Threading.Tasks.Task<CalloutRequestCreationViewModel> NavigateToCalloutRequestCreationPageAsync( IOwnerContext ownerContext, PlannedShiftEventViewModel plannedShiftIEvent, System.Action<IEnumerable<Calendar.EventOperations.CalendarEventOperation>> performedOperations )
        {
            var viewModel = new CalloutRequestCreationViewModel( plannedShiftIEvent, _CalloutDomainModel, performedOperations );
            await GoToAsync<CalloutRequestCreationPage>( viewModel );
            return viewModel;
        }
    }
}
