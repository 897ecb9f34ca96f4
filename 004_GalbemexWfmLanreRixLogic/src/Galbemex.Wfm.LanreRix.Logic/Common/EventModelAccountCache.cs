/*
 * Caches event models per account together with the one contiguous date interval they cover, so
 * range queries fetch only the missing part from the API. GetModels widens empty ranges and serves
 * the cache alone while the service is unreachable. After a bus-triggered refresh request it
 * replaces the cache with the requested range, and it extends the cached interval when the request
 * is not inside it. Finally it filters cached models by overlap with the range. The base holds the
 * model list and refresh flag, and this class keeps the interval beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Common
{
    internal sealed class EventModelAccountCache<TModel> : AccountCacheBase<List<TModel>>
        where TModel : EventModelBase
    {
        private readonly Func<DateTime, DateTime, CancellationToken, Task<IEnumerable<TModel>?>> _GetModelsFromApi;
        private readonly IAppStates _AppStates;
        /// <summary>
        /// One covered interval per account, kept in step with the base's model list by
        /// RefreshCache and UpdateCache.
        /// </summary>
        private readonly Dictionary<string, CacheInterval> _CacheIntervalByAccount = [];

        internal EventModelAccountCache(
            IBus bus,
            Func<DateTime, DateTime, CancellationToken, Task<IEnumerable<TModel>?>> getModelsFromApi,
            IAppStates appStates)
            : base(bus)
        {
            _GetModelsFromApi = getModelsFromApi ?? throw new ArgumentNullException(nameof(getModelsFromApi));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        }

        protected async Task RefreshCache(string? accountGuid, DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            var dataResult = await _GetModelsFromApi.Invoke(start, end, cancellationToken);

            if (dataResult is null)
            {
                return;
            }

            // The whole list and interval are replaced by the requested range. A null API result
            // leaves both untouched, so the refresh flag stays set.
            ReplaceCache(accountGuid, dataResult.ToList());
            _CacheIntervalByAccount[accountGuid!] = new CacheInterval(start, end);
            RefreshRequested = false;
        }

        protected Task<IEnumerable<TModel>?> GetModelsFromCache(string? accountGuid, DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Yields null when the account has no entry. Otherwise the models are filtered lazily
            // over the live cached list.
            _ = TryGetCachedItem(accountGuid, out var items);
            return Task.FromResult(items?.Where(model => OverlapsWithInterval(model, start, end))!);
        }

        protected async Task UpdateCache(string? accountGuid, DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Both dictionary lookups here need a non-null accountGuid, because Dictionary throws
            // on a null key.
            _ = _CacheIntervalByAccount.TryGetValue(accountGuid!, out var existingInterval);

            DateTime fetchStart = start;
            DateTime fetchEnd = end;

            // The request starts inside the cache, so the fetch begins at the cached end. For
            // example, cached Jan 1–10 and request Jan 5–20 gives a fetch of Jan 10–20.
            if (existingInterval?.Start is { } cachedStart && start >= cachedStart)
            {
                fetchStart = existingInterval.End;
            }

            // The request ends inside the cache, so the fetch stops at the cached start. For
            // example, cached Jan 1–10 and request Dec 25–Jan 5 gives a fetch of Dec 25–Jan 1.
            if (existingInterval?.End is { } cachedEnd && end <= cachedEnd)
            {
                fetchEnd = existingInterval.Start;
            }


            // A request wholly after the cache, such as Feb 1–5, fetches Jan 10–Feb 5 and fills
            // the gap, so the cached range stays contiguous.
            var dataResult = await _GetModelsFromApi.Invoke(fetchStart, fetchEnd, cancellationToken);

            if (dataResult is null)
            {
                return;
            }

            if (TryGetCachedItem(accountGuid, out var cachedModels))
            {
                // Models overlapping the fetched range are dropped first so re-fetched events are
                // not duplicated.
                cachedModels!.RemoveAll(model => OverlapsWithInterval(model, fetchStart, fetchEnd));
                cachedModels.AddRange(dataResult);
            }
            else
            {
                ReplaceCache(accountGuid, dataResult.ToList());
            }

            // Set the new interval of the data that's currently in the cache
            DateTime intervalStart = fetchStart;
            DateTime intervalEnd = fetchEnd;

            // The new interval is the union of the old interval and the fetched one. In the Jan
            // 5–20 example it becomes Jan 1–20.
            if (existingInterval?.Start is { } existingStart && existingStart < intervalStart)
            {
                intervalStart = existingInterval.Start;
            }

            if (existingInterval?.End is { } existingEnd && existingEnd > intervalEnd)
            {
                intervalEnd = existingInterval.End;
            }

            _CacheIntervalByAccount[accountGuid!] = new CacheInterval(intervalStart, intervalEnd);
        }

        protected bool ExistsInCache(string? accountGuid, DateTime start, DateTime end)
        {
            _CacheIntervalByAccount.TryGetValue(accountGuid!, out var cachedInterval);

            // True only when both ends of the request lie inside the cached interval. A missing
            // interval means not cached.
            return cachedInterval?.Start != null &&
                   start >= cachedInterval.Start &&
                   start <= cachedInterval.End &&
                   end <= cachedInterval.End &&
                   end >= cachedInterval.Start;
        }

        /// <summary>
        /// Gets the models related to the given account. Refreshes cache when necessary to fetch data from the backend.
        /// </summary>
        /// <returns>A collection of calendar event models.</returns>
        internal async Task<IEnumerable<TModel>?> GetModels(string? accountGuid, DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Widens an empty or inverted range by one day. For example, start = end = Mar 3 00:00
            // becomes Mar 3–Mar 4.
            if (end <= start) // Calendar sends range with start == end
            {
                end = end.AddDays(1);
            }

            // In offline mode always return cached data.
            if (_AppStates.IsServiceUnreachable)
            {
                // While the service is unreachable, no fetch is attempted, even if a refresh was
                // requested.
                return await GetModelsFromCache(accountGuid, start, end, cancellationToken);
            }

            // After a refresh the interval equals the request, so the ExistsInCache check below
            // passes and no second fetch happens.
            if (RefreshRequested)
            {
                await RefreshCache(accountGuid, start, end, cancellationToken);
            }

            if (!ExistsInCache(accountGuid, start, end))
            {
                await UpdateCache(accountGuid, start, end, cancellationToken);
            }

            return await GetModelsFromCache(accountGuid, start, end, cancellationToken);
        }

        private bool OverlapsWithInterval(TModel model, DateTime start, DateTime end)
        {
            DateTime eventStart = model.Start;
            // Widens all-day events by one day before the overlap test.
            DateTime eventEnd = model.IsAllDayEvent ? model.End.AddDays(1) : model.End; // All day events have their end date set to 00:00 on the next day

            // The range end is also padded by one day. For example, an event starting Mar 4 09:00
            // still matches the range Mar 3–Mar 3.
            return eventStart <= end.AddDays(1) && eventEnd >= start;
        }

        private class CacheInterval
        {
            public CacheInterval(DateTime start, DateTime end)
            {
                Start = start;
                End = end;
            }

            internal DateTime Start { get; }
            internal DateTime End { get; }
        }
    }
}
