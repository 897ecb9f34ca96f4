/*
 * Defines the all-shifts calendar as a variant of CalendarViewModelBase. The constructor passes
 * every dependency and callback to the base unchanged, and the overrides hold what sets this view
 * apart. It turns on available-shift fetching and names AllShiftsPage as its page type. It also
 * supplies three predicates, each taking one event view model and returning whether it belongs in
 * the list view, the work-hours section or the task section.
 */
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.Services.Navigation;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.Extra.Pages;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Services.Availability;
using LanreRix.Services.Settings;
using LanreRix.UI.Pages.Calendar.EventOperations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanreRix.UI.Pages.Calendar.ViewModels;

public sealed class AllShiftsCalendarViewModel : CalendarViewModelBase
{
    public AllShiftsCalendarViewModel(IOwnerContext ownerContext,
                                      ILocalizationProvider localizationProvider,
                                      IAppSettingsService settingService,
                                      IConfigService configService,
                                      ICalendarService calendarService,
                                      IPageAvailability pageAvailability,
                                      IAbsenceDomainModelFactory absenceDomainModelFactory,
                                      IExtraDomainModelFactory extraDomainModelFactory,
                                      ICalendarNavigationService calendarNavigationService,
                                      IListProperty<IEventViewModel> eventViewModels,
                                      IProperty<Interval<DateTime>> visibleInterval,
                                      DateTime maxDate,
                                      Action<IEnumerable<CalendarEventOperation>> performedOperations,
                                      Func<DateTime, bool, Task> fetchFutureEvents,
                                      Func<bool, Task> refreshAction)
        : base(ownerContext, localizationProvider, settingService, configService, calendarService, pageAvailability, absenceDomainModelFactory, extraDomainModelFactory, calendarNavigationService, eventViewModels, visibleInterval, maxDate, performedOperations, fetchFutureEvents, refreshAction)
    {
    }

    /// <summary>
    /// Always true, which matches the two filters below that accept AvailableShiftEventViewModel
    /// items.
    /// </summary>
    protected override bool FetchAvailableShifts => true;

    protected override Type PageType => typeof(AllShiftsPage);

    protected override bool ListViewFilter(IEventViewModel eventViewModel)
    {
        // Planned shifts, planned absences, holidays and available shifts pass in any state, but
        // absence and extra requests pass only when IsActive is true; an inactive request, or any
        // other type such as a task assignment, returns false.
        return eventViewModel is PlannedShiftEventViewModel ||
               eventViewModel is PlannedAbsenceEventViewModel ||
               eventViewModel is HolidayEventViewModel ||
               eventViewModel is AvailableShiftEventViewModel ||
               eventViewModel is AbsenceRequestEventViewModel { IsActive: true } ||
               eventViewModel is ExtraRequestEventViewModel { IsActive: true };
    }

    protected override bool WorkHoursSectionFilter(IEventViewModel eventViewModel)
    {
        // Accepts exactly the same types and IsActive conditions as ListViewFilter, only in
        // another order; changing one without the other makes the list and the work-hours section
        // disagree.
        return eventViewModel is PlannedShiftEventViewModel ||
               eventViewModel is AbsenceRequestEventViewModel { IsActive: true } ||
               eventViewModel is ExtraRequestEventViewModel { IsActive: true } ||
               eventViewModel is PlannedAbsenceEventViewModel ||
               eventViewModel is HolidayEventViewModel ||
               eventViewModel is AvailableShiftEventViewModel;
    }

    protected override bool TaskSectionFilter(IEventViewModel eventViewModel)
    {
        // None of the types tested in the two filters above appear here, and every other event
        // returns false.
        return eventViewModel is TaskAssignmentEventViewModel;
    }
}
