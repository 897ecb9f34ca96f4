/*
 * Version-1 calendar service contract; it declares no members beyond the shared one.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Calendar.V1;

public interface ICalendarService : Calendar.ICalendarService
{
}
