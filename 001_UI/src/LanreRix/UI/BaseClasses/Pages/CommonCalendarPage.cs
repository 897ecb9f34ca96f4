using System;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.Factories;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.BaseClasses.Pages;

/// <summary>
///     Base of the calendar pages (my shifts, all shifts, available shifts, tasks): each names the type of its calendar
///     view model, which the calendar view model factory makes with its services and the calendar's events.
/// </summary>
public class CommonCalendarPage : AppContentPage
{
    public CommonCalendarPage(IServiceProvider serviceProvider, Type viewModelType)
        : base((serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider)))
            .GetRequiredService<ICalendarViewModelFactory>()
            .Create(viewModelType ?? throw new ArgumentNullException(nameof(viewModelType))))
    {
    }
}
