using System.Windows.Input;

namespace LanreRix.UI.Pages.CalendarDetails.ViewModels;

/// <summary>
///     A page that lists calendar events; a tapped event opens its details through this command.
/// </summary>
public interface IEventPageViewModel
{
    ICommand GoToEventDetailsPageCommand { get; }
}
