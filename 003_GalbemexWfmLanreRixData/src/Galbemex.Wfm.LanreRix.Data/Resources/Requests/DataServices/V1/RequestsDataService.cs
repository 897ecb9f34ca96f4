/*
 * Wraps the HTTP endpoints for requests: a date-bounded list, one request's message log, marking
 * requests read, and an unread check. Each method only builds a relative path and a query or body,
 * then hands it to GetAsync or PostAsync inherited from AppDataServiceBase.
 */
using LanguageExt;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.V1;

public class RequestsDataService : AppDataServiceBase, IRequestsDataService
{
    public RequestsDataService(IAppDataServiceFactory dataServiceFactory)
      : base(dataServiceFactory)
    {
    }

    public async Task<LanguageExt.Common.Result<IEnumerable<RequestEntity>>> GetRequests(
      DateTime from,
      DateTime to,
      CancellationToken cancellationToken)
    {
        // .Date drops the time of day, so 2024-05-10 14:30 is sent as 2024-05-10 00:00 for both
        // bounds.
        return await GetAsync<IEnumerable<RequestEntity>>("api/v1/requests", cancellationToken, new
        {
            from = from.Date,
            to = to.Date
        });
    }

    public async Task<LanguageExt.Common.Result<RequestMessageLogEntity>> GetRequestMessageLog(
      string requestKey,
      CancellationToken cancellationToken)
    {
        // The path is requestKey appended as is; a null key yields a path ending in the slash.
        return await GetAsync<RequestMessageLogEntity>("api/v1/requests/messagelog/" + requestKey, cancellationToken, null);
    }

    public async Task MarkRequestAsRead(
      IEnumerable<string> requestKeys,
      CancellationToken cancellationToken)
    {
        // The keys are posted as the request body and no result is returned, unlike the GET
        // methods.
        await PostAsync("api/v1/requests/markasread", cancellationToken, requestKeys);
    }

    public async Task<LanguageExt.Common.Result<bool>> GetHasUnreadRequests(
      CancellationToken cancellationToken)
    {
        // An empty anonymous object is passed here, whereas GetRequestMessageLog passes null.
        return await GetAsync<bool>("api/v1/requests/hasunread", cancellationToken, new
        {
        });
    }
}
