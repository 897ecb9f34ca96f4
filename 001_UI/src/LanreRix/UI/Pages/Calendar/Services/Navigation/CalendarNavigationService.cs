/*
 * Routes calendar navigation. Most methods forward to the absence, extra, callout or yes-please
 * navigation services, while the create-availability and planned-shift detail view models are
 * built here. NavigateAsync is the single entry point for an event: it tests the event's runtime
 * type in a fixed order and calls the matching method. For callout events it first finds the
 * parent planned shift in the supplied event list. An event matching none of the checks yields a
 * completed task and no navigation. Forwarding methods return the delegate's task as a plain Task,
 * so any view model it produces is not passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Services.Availability;
using LanreRix.UI.Pages.Availability.DomainModels;
using LanreRix.UI.Pages.Availability.ViewModels;
using LanreRix.UI.Pages.CalendarDetails.ViewModels;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public sealed class CalendarNavigationService : NavigationServiceBase, ICalendarNavigationService
    {
        private readonly IPageAvailability _PageAvailability;
        private readonly IConfigService _ConfigService;
        /// <summary>
        /// This Lazy is separate from the one inside the absence navigation service, and each calls
        /// the factory's Create on first use. Whether both end up holding the same domain model
        /// therefore depends on the factory. Here only the planned-shift detail view model reads
        /// it.
        /// </summary>
        private readonly Lazy<AbsenceDomainModel> _AbsenceDomainModel;
        private readonly IAbsenceNavigationService _AbsenceNavigationService;
        private readonly IExtraNavigationService _ExtraNavigationService;
        private readonly ICalloutNavigationService _CalloutNavigationService;
        private readonly IYesPleaseNavigationService _YesPleaseNavigationService;
        /// <summary>
        /// Resolves a CreateAvailabilityDomainModel on each create-availability navigation, so the
        /// registration's lifetime decides whether each call gets a new instance.
        /// </summary>
        private readonly IServiceProvider _ServiceProvider;

        public CalendarNavigationService(
            IPageAvailability pageAvailability,
            IConfigService configService,
            IAbsenceDomainModelFactory absenceDomainModelFactory,
            IAbsenceNavigationService absenceNavigationService,
            IExtraNavigationService extraNavigationService,
            ICalloutNavigationService calloutNavigationService,
            IYesPleaseNavigationService yesPleaseNavigationService,
            IServiceProvider serviceResolver)
        {
            _PageAvailability = pageAvailability ?? throw new ArgumentNullException(nameof(pageAvailability));
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));

            _AbsenceNavigationService = absenceNavigationService 
                ?? throw new ArgumentNullException(nameof(absenceNavigationService));
            _ExtraNavigationService = extraNavigationService
                ?? throw new ArgumentNullException(nameof(extraNavigationService));
            _CalloutNavigationService = calloutNavigationService
                ?? throw new ArgumentNullException(nameof(calloutNavigationService));
            _YesPleaseNavigationService = yesPleaseNavigationService
                ?? throw new ArgumentNullException(nameof(yesPleaseNavigationService));

            _ServiceProvider = serviceResolver ?? throw new ArgumentNullException(nameof(serviceResolver));
            _AbsenceDomainModel = new Lazy<AbsenceDomainModel>(absenceDomainModelFactory.Create);
        }

        /// <summary>
        /// The parent planned shift arrives already resolved; when called through NavigateAsync, it
        /// was looked up from the calendar event list by parent key.
        /// </summary>
        public Task NavigateToPlannedCalloutDetailPageAsync(IOwnerContext ownerContext, PlannedCalloutEventViewModel plannedCalloutEvent, PlannedShiftEventViewModel calloutParent)
        {
            return _CalloutNavigationService.NavigateToPlannedCalloutDetailPageAsync(ownerContext, plannedCalloutEvent, calloutParent);
        }

        public Task NavigateToCalloutRequestDetailPageAsync(IOwnerContext ownerContext, CalloutRequestEventViewModel calloutRequestEvent, PlannedShiftEventViewModel calloutParent, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            return _CalloutNavigationService.NavigateToCalloutRequestDetailPageAsync(ownerContext, calloutRequestEvent, calloutParent, performedOperations);
        }

        /// <summary>
        /// Returns the absence service's Task&lt;PlannedAbsenceDetailViewModel&gt; as a plain Task,
        /// so callers of this method cannot reach the created view model.
        /// </summary>
        public Task NavigateToPlannedAbsenceDetailPageAsync(IOwnerContext ownerContext, PlannedAbsenceEventViewModel plannedAbsenceEventViewModel, IListProperty<IEventViewModel> calendarEvents)
        {
            return _AbsenceNavigationService.NavigateToPlannedAbsenceDetailPage(ownerContext, plannedAbsenceEventViewModel, calendarEvents);
        }

        public async Task NavigateToCreateAvailabilityPage(IOwnerContext ownerContext, DateTime date, AvailabilityDayTypeViewModel? dayType = null)
        {
            // GetService returns null when the type has no registration, and the result goes
            // through NotNull before Date is assigned.
            var createAvailabilityDomainModel = _ServiceProvider.GetService<CreateAvailabilityDomainModel>().NotNull();
            // The date is written to the domain model before the view model is constructed from
            // it, so the value is already set when the constructor receives the model.
            createAvailabilityDomainModel.Date = date;

            var createAvailabilityViewModel = new CreateAvailabilityViewModel(
                createAvailabilityDomainModel,
                ownerContext);
            // With no dayType, the view model keeps whatever day type, status and comment it
            // starts with. Otherwise all three are copied from dayType, for example to prefill the
            // page from an existing entry.
            if (dayType != null)
            {
                createAvailabilityViewModel.SelectedDayType = dayType.DayType;
                createAvailabilityViewModel.SelectedStatus = dayType.Availability;
                createAvailabilityViewModel.Comment = dayType.Comment;
            }

            await GoToAsync<Availability.Views.CreateAvailabilityPage>(createAvailabilityViewModel);
        }

        public Task NavigateToCreateAbsenceRequestPageAsync(IOwnerContext ownerContext, AbsenceRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            return _AbsenceNavigationService.NavigateToCreateAbsenceRequestPage(ownerContext, defaultValues, performedOperations);
        }

        /// <summary>
        /// Forwards the defaults and callback unchanged; the extra service chooses the page and
        /// builds its view model.
        /// </summary>
        public Task NavigateToCreateExtraRequestPage(IOwnerContext ownerContext, ExtraRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            return _ExtraNavigationService.NavigateToCreateExtraRequestPage(ownerContext, defaultValues, performedOperations);
        }

        public Task NavigateToFlexPageAsync()
        {
            // Passes null as the view model, so this method supplies no view model to the flex
            // page.
            return GoToAsync<Flex.CustomizedFlexPage>(null);
        }

        public Task NavigateToAbsenceRequestDetailPageAsync(IOwnerContext ownerContext, AbsenceRequestEventViewModel absenceRequestEventViewModel, IListProperty<IEventViewModel> calendarEvents, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            return _AbsenceNavigationService.NavigateToAbsenceRequestDetailPageAsync(ownerContext, absenceRequestEventViewModel, performedOperations);
        }

        public Task NavigateToExtraRequestDetailPageAsync(IOwnerContext ownerContext, ExtraRequestEventViewModel extraRequestIEvent, IListProperty<IEventViewModel> calendarEvents, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            return _ExtraNavigationService.NavigateToExtraRequestDetailPageAsync(ownerContext, extraRequestIEvent, performedOperations);
        }

        public Task NavigateToPlannedShiftDetailPageAsync(IOwnerContext ownerContext, PlannedShiftEventViewModel plannedShiftIEvent, IListProperty<IEventViewModel> calendarEvents, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            // Built here rather than delegated. It receives the absence and callout navigation
            // services, the full calendar event list, the callback, and this service's domain
            // model, whose first Value read creates it.
            CalendarDetails.ViewModels.PlannedShiftViewModel viewModelDetails
                = new(
                    ownerContext,
                    _PageAvailability,
                    plannedShiftIEvent,
                    _ConfigService,
                    _AbsenceNavigationService,
                    _CalloutNavigationService,
                    _AbsenceDomainModel.Value,
                    calendarEvents,
                    performedOperations);

            return GoToAsync<CalendarDetails.PlannedShiftDetailPage>(viewModelDetails);
        }

        public Task NavigateAsync(IOwnerContext ownerContext, IEventViewModel eventViewModel, IListProperty<IEventViewModel> calendarEvents, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            // Checks run top to bottom and the first matching pattern returns, so an event
            // matching several patterns goes to the earliest one.
            if(eventViewModel is PlannedShiftEventViewModel plannedShiftIEvent)
            {
                return NavigateToPlannedShiftDetailPageAsync(ownerContext, plannedShiftIEvent, calendarEvents, performedOperations);
            }

            if(eventViewModel is AbsenceRequestEventViewModel absenceRequestEventViewModel)
            {
                return NavigateToAbsenceRequestDetailPageAsync(ownerContext, absenceRequestEventViewModel, calendarEvents, performedOperations);
            }

            if(eventViewModel is AvailableShiftEventViewModel availableShiftEventViewModel)
            {
                // YesPlease false routes to the create-request page and true to the
                // request-details page. Both receive the event and callback but not the calendar
                // list.
                if(!availableShiftEventViewModel.YesPlease)
                {
                    return _YesPleaseNavigationService.NavigateToCreateYesPleaseRequestPageAsync(
                        ownerContext,
                        availableShiftEventViewModel,
                        performedOperations);
                }

                return _YesPleaseNavigationService.NavigateToYesPleaseRequestDetailsPageAsync(
                        ownerContext,
                        availableShiftEventViewModel,
                        performedOperations);
            }
        
            if (eventViewModel is PlannedAbsenceEventViewModel plannedAbsenceEventViewModel)
            {
                return NavigateToPlannedAbsenceDetailPageAsync(ownerContext, plannedAbsenceEventViewModel, calendarEvents);
            }

            if(eventViewModel is PlannedCalloutEventViewModel calloutIEvent)
            {
                // Takes the callout's first parent key and returns the first planned shift in
                // calendarEvents whose UniqueKey.Key equals it. For example, with ParentKeys
                // ["S1","S2"], only "S1" is looked up. First throws InvalidOperationException when
                // no planned shift matches, and ParentKeys.First() throws the same if ParentKeys
                // is empty while at least one planned shift exists. The key is re-read for each
                // candidate shift.
                PlannedShiftEventViewModel calloutParent
                    = calendarEvents
                    .OfType<PlannedShiftEventViewModel>()
                    .First(p => p.UniqueKey.Key == calloutIEvent.ParentKeys.First());

                return NavigateToPlannedCalloutDetailPageAsync(ownerContext, calloutIEvent, calloutParent);
            }

            if(eventViewModel is CalloutRequestEventViewModel calloutRequestIEvent)
            {
                // Uses the same parent lookup and the same failure cases as planned callouts; only
                // this request path also forwards performedOperations.
                PlannedShiftEventViewModel calloutParent
                    = calendarEvents
                    .OfType<PlannedShiftEventViewModel>()
                    .First(p => p.UniqueKey.Key == calloutRequestIEvent.ParentKeys.First());

                return NavigateToCalloutRequestDetailPageAsync(ownerContext, calloutRequestIEvent, calloutParent, performedOperations);
            }

            if (eventViewModel is ExtraRequestEventViewModel extraIEvent)
            {
                return NavigateToExtraRequestDetailPageAsync(ownerContext, extraIEvent, calendarEvents, performedOperations);
            }

            // Reached for any event that matched none of the checks above, including a null
            // eventViewModel, since every type pattern fails on null. The caller gets a finished
            // task and no page opens.
            return Task.CompletedTask;
        }
    }
}
