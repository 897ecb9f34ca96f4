using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Common
{
    /// <summary>
    /// Provides per-account cache of items of type <typeparamref name="TItem"/>.
    /// </summary>
    /// <typeparam name="TItem">The type of the cached item.</typeparam>
    public sealed class AccountCache<TItem> : AccountCacheBase<TItem>
    {
        private readonly Func<CancellationToken, Task<TItem?>> _GetItem;
        private readonly IAppStates _AppStates;

        /// <param name="bus">The message bus.</param>
        /// <param name="getItem">A function that returns a item to store given a <see cref="CancellationToken"/>.</param>
        /// <param name="appStates">The application states.</param>
        public AccountCache(IBus bus, Func<CancellationToken, Task<TItem?>> getItem, IAppStates appStates)
            : base(bus)
        {
            _GetItem = getItem ?? throw new ArgumentNullException(nameof(getItem));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        }

        /// <summary>
        /// Gets the item associated with the <paramref name="accountGuid"/> or fetches it using <see cref="_GetItem"/> if not present.
        /// </summary>
        /// <param name="accountGuid">The guid of the account.</param>
        /// <param name="cancellationToken">The cancellation token for the operation.</param>
        /// <returns>Reads all items from cache based on the current user.</returns>
        public async Task<TItem?> GetCachedItem(string? accountGuid, CancellationToken cancellationToken)
        {
            // Read before the reachability check, so offline mode can still return the cached
            // item, or default when nothing is cached.
            bool hasItem = TryGetCachedItem(accountGuid, out var items);

            // When the service is unreachable this never fetches, even if nothing is cached or a
            // refresh was requested.
            if (_AppStates.IsServiceUnreachable)
            {
                return items;
            }

            if (hasItem && !RefreshRequested)
            {
                return items;
            }

            await RefreshCacheAsync(accountGuid, cancellationToken);

            // Read again after the refresh. If the fetch returned null the cache is unchanged, so
            // this yields the old item or default.
            TryGetCachedItem(accountGuid, out items);
            return items;
        }

        private async Task RefreshCacheAsync(string? accountGuid, CancellationToken cancellationToken)
        {
            var dataResult = await _GetItem.Invoke(cancellationToken);

            // A null fetch keeps the previous entry rather than clearing it.
            if (dataResult is null)
            {
                return;
            }

            ReplaceCache(accountGuid, dataResult);
        }
    }
}
