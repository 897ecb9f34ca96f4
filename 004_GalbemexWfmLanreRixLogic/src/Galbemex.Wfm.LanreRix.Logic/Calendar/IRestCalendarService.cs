/*
 * Separate type for the calendar contract; it adds no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    public interface IRestCalendarService : ICalendarService
    {
    }
}
