/*
 * Gives the V2 calendar service its own type, adding no members.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Calendar.V2;

public interface ICalendarService : Calendar.ICalendarService
{
}
