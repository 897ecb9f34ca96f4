using System;
using LanreRix.UI.BaseClasses.ComponentModel;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.BaseClasses.Pages;

/// <summary>
///     Base of the calendar pages (my shifts, all shifts, available shifts, tasks): each names the type of its calendar
///     view model, which is made with its services by the service provider.
/// </summary>
public class CommonCalendarPage : AppContentPage
{
    public CommonCalendarPage(IServiceProvider serviceProvider, Type viewModelType)
        : base((AppPageViewModel)ActivatorUtilities.CreateInstance(
            serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider)),
            viewModelType ?? throw new ArgumentNullException(nameof(viewModelType))))
    {
    }
}
