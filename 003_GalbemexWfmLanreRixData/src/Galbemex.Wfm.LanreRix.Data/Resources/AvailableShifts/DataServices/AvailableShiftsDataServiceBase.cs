/*
 * Shared HTTP logic for listing available shifts and for the yes-please flag on a shift, generic
 * over the entity version. Each subclass only supplies EndpointUrl, and every route here is built
 * from it. Listing uses the bare route, while the yes-please calls use
 * {EndpointUrl}/{key}/yesplease with GET to read, DELETE to remove and POST to set.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;

namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices;

public abstract class AvailableShiftsDataServiceBase<TEntity>(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory)
{
    protected abstract string EndpointUrl { get; }

    public Task<Result<IEnumerable<TEntity>>> GetAvailableShifts(DateTime start, DateTime end, CancellationToken cancellationToken)
    {
		// Results are capped at 1000 shifts per request, and the service is asked to filter out
		// non-qualified shifts. Unlike the availability call, start and end are sent with their
		// time of day.
		const int maxResults = 1000;
        var queryParameters = new
		{
			startDate = start,
			endDate = end,
            limit = maxResults,
			filterOutNonQualified = true
		};

        return GetAsync<IEnumerable<TEntity>>(EndpointUrl, cancellationToken, queryParameters);
	}

    public Task<Result<TEntity>> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
	{
		return GetAsync<TEntity>($"{EndpointUrl}/{shiftKey}/yesplease", cancellationToken);
	}

    public Task<Result<TEntity>> DeleteYesPlease(string shiftKey, CancellationToken cancellationToken)
    {
        return DeleteAsync<TEntity>($"{EndpointUrl}/{shiftKey}/yesplease", cancellationToken, shiftKey, isAnonymous: false);
    }

    public virtual async Task<Result<TEntity>> ConfirmYesPlease(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
    {
        // The service answers with a list, and its first element becomes the result. An empty list
        // yields a success holding default, while a failure keeps its exception. A null comment is
        // sent as an empty string.
        var result = await PostAsync<List<TEntity>>($"{EndpointUrl}/{shiftId}/yesplease", cancellationToken, new { YesPleaseComment = yesPleaseComment ?? string.Empty });

        return result.Match(
            value => value.FirstOrDefault(),
            exception => new Result<TEntity>(exception));
    }

    /// <summary>
    /// First delete any existing 'yes please' and then create a new one
    /// </summary>
	public async Task<Result<TEntity>> UpdateYesPlease(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
    {
        // The delete result is awaited but not inspected, so the POST runs even when there was
        // nothing to delete.
        await DeleteYesPlease(shiftId, cancellationToken);
        return await ConfirmYesPlease(shiftId, yesPleaseComment, cancellationToken);

    }
}
