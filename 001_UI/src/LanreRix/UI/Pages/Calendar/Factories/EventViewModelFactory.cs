/*
 * Expands one event model into view models, one for each day it covers, choosing the view model
 * class by the model's runtime type. Only all-day events whose End is after Start span several
 * days; every other event maps to its start date alone.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Factories;

/// <summary>
///     Makes the calendar's view models of an event model: one for each date of an all-day event that lasts several
///     days, else one.
/// </summary>
public sealed class EventViewModelFactory : IEventViewModelFactory
{
    public IEnumerable<IEventViewModel> Create(IOwnerContext ownerContext, EventModelBase eventModel)
    {
        // Because Create is an iterator, this check runs only when the result is first enumerated,
        // not when Create is called.
        if (eventModel is null)
        {
            throw new ArgumentNullException(nameof(eventModel));
        }

        // E.g. an all-day event from day 3 to day 5 gives days 3, 4 and 5, the end day included; a
        // timed event crossing midnight gives only its start date.
        var lastDate = eventModel.IsAllDayEvent && eventModel.End > eventModel.Start
            ? eventModel.End.Date
            : eventModel.Start.Date;

        for (var date = eventModel.Start.Date; date <= lastDate; date = date.AddDays(1))
        {
            // The first matching arm wins; a model of no listed type yields nothing and is left
            // out of the calendar.
            IEventViewModel? eventViewModel = eventModel switch
            {
                PlannedShiftEventModelBase model => new PlannedShiftEventViewModel(ownerContext, model, date),
                PlannedAbsenceEventModelBase model => new PlannedAbsenceEventViewModel(ownerContext, model, date),
                PlannedCalloutEventModelBase model => new PlannedCalloutEventViewModel(ownerContext, model, date),
                TaskAssignmentEventModel model => new TaskAssignmentEventViewModel(ownerContext, model, date),
                HolidayEventModelBase model => new HolidayEventViewModel(ownerContext, model, date),
                AbsenceRequestEventModel model => new AbsenceRequestEventViewModel(ownerContext, model, date),
                CalloutRequestEventModelBase model => new CalloutRequestEventViewModel(ownerContext, model, date),
                ExtraRequestEventModel model => new ExtraRequestEventViewModel(ownerContext, model, date),
                AvailableShiftEventModelBase model => new AvailableShiftEventViewModel(ownerContext, model, date),
                _ => null
            };

            if (eventViewModel is not null)
            {
                yield return eventViewModel;
            }
        }
    }
}
