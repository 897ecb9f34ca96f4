/*
 * Creates the calendar service asynchronously; the result may be null.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    public interface ICalendarServiceFactory
    {
        Task<ICalendarService?> Create(CancellationToken cancellationToken);
    }
}
