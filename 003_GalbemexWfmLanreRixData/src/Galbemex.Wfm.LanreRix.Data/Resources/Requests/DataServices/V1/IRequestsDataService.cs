/*
 * Contract for requests: list them in a date range, read one request's message log, mark requests
 * read, and ask whether any are unread.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.V1;

public interface IRequestsDataService
{
    Task<Result<IEnumerable<Entities.V1.RequestEntity>>> GetRequests(DateTime from, DateTime to, CancellationToken cancellationToken);
    Task<Result<Entities.V1.RequestMessageLogEntity>> GetRequestMessageLog(string requestKey, CancellationToken cancellationToken);
    /// <summary>
    /// Returns a bare Task with no Result value, unlike the other three calls.
    /// </summary>
    Task MarkRequestAsRead(IEnumerable<string> requestKeys, CancellationToken cancellationToken);
    Task<Result<bool>> GetHasUnreadRequests(CancellationToken cancellationToken);
}
