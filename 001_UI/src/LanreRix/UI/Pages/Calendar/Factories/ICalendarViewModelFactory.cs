/*
 * Declares how a page view model is created from a given view model type.
 */
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Calendar.Factories;

public interface ICalendarViewModelFactory
{
    AppPageViewModel Create(Type calendarViewModelType);
}
