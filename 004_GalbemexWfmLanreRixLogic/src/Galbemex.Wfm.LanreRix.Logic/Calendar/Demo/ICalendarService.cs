/*
 * Demo variant of the calendar service contract, adding no members of its own.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Demo;

public interface ICalendarService : Calendar.ICalendarService
{
}
