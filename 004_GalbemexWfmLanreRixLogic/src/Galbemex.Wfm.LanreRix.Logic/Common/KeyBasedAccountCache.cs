using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Common
{
    /// <summary>
    /// <para>
    /// Provides per-account cache of items of type <typeparamref name="TItem"/>
    /// per key of type <typeparamref name="TKey"/>.
    /// </para>
    /// </summary>
    /// <typeparam name="TKey">The cache key type.</typeparam>
    /// <typeparam name="TItem">The type of the cached item.</typeparam>
    public sealed class KeyBasedAccountCache<TKey, TItem> : AccountCacheBase<Dictionary<TKey, TItem>>
    {
        private readonly Func<TKey, CancellationToken, Task<TItem?>> _GetItem;
        private readonly IAppStates _AppStates;

        /// <param name="bus">The message bus.</param>
        /// <param name="getItem">A function that returns a item to store given a <see cref="CancellationToken"/>.</param>
        public KeyBasedAccountCache(IBus bus, Func<TKey, CancellationToken, Task<TItem?>> getItem, IAppStates appStates)
            : base(bus)
        {
            _GetItem = getItem ?? throw new ArgumentNullException(nameof(getItem));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
        }

        /// <summary>
        /// Gets the item associated with the <paramref name="accountGuid"/> and
        /// <paramref name="key"/>, or fetches it from the API if not present.
        /// </summary>
        /// <param name="accountGuid">The guid of the account.</param>
        /// <param name="key">The key.</param>
        /// <param name="cancellationToken">The cancellation token for the operation.</param>
        public async Task<TItem?> GetCachedItem(string? accountGuid, TKey key, CancellationToken cancellationToken)
        {
            TItem? item = default;

            bool hasItem = TryGetCachedItem(accountGuid, out var items);

            bool hasCachedItem = false;

            if (hasItem)
            {
                hasCachedItem = items!.TryGetValue(key, out item);
            }


            // When the service is unreachable this returns the cached value for the key, or
            // default, and never fetches.
            if (_AppStates.IsServiceUnreachable)
            {
                return item;
            }

            // A first access or a requested refresh replaces the account dictionary with this
            // single key, dropping all other keys.
            if (!hasItem || RefreshRequested)
            {
                item = await _GetItem.Invoke(key, cancellationToken);

                // A null fetch leaves the cache untouched.
                if (item is null)
                {
                    return item;
                }

                items = new Dictionary<TKey, TItem> { [key] = item };

                ReplaceCache(accountGuid, items);
                return item;
            }

            if (hasCachedItem)
            {
                return item;
            }

            if (!items!.TryGetValue(key, out item))
            {
                // Adds to the existing dictionary in place. A null result is stored too, so later
                // calls for this key return null without fetching until the dictionary is
                // replaced.
                items[key] = item = await _GetItem.Invoke(key, cancellationToken);
            }

            return item;
        }
    }
}
