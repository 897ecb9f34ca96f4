using System;
using System.Collections.Concurrent;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;

namespace Galbemex.Wfm.LanreRix.Logic.Common
{
    /// <summary>
    /// <para>
    /// Base class for cache of data per account.
    /// </para>
    /// <para>
    /// Caches will be invalidated when <see cref="SelectedAccountChangedMessage"/>,
    /// <see cref="DataOutOfSyncMessage"/>, <see cref="ApplicationSuspendedMessage"/>
    /// or <see cref="AbsenceRequestUpdatedMessage"/>
    /// messages are published to the message bus.
    /// </para>
    /// </summary>
    public abstract class AccountCacheBase<TItem>
    {
        /// <summary>
        /// Keyed by account guid. Entries are overwritten but never removed, so a refresh request
        /// only raises a flag and old items stay readable.
        /// </summary>
        private readonly ConcurrentDictionary<string, TItem> _CacheByAccount = new();

        protected AccountCacheBase(IBus bus)
        {
            ArgumentNullException.ThrowIfNull(bus);

            // Any of these messages marks the whole cache stale; subclasses decide when to reload.
            bus.Subscribe<SelectedAccountChangedMessage>(_ => RequestRefresh());
            bus.Subscribe<DataOutOfSyncMessage>(_ => RequestRefresh());
            bus.Subscribe<ApplicationSuspendedMessage>(_ => RequestRefresh());
            bus.Subscribe<AbsenceRequestUpdatedMessage>(_ => RequestRefresh());
        }

        /// <summary>
        /// Indicates whether the cache needs to be refreshed.
        /// </summary>
        protected bool RefreshRequested { get; set; }

        /// <summary>
        /// Requests the cache to be refreshed when next queried.
        /// </summary>
        public void RequestRefresh()
        {
            RefreshRequested = true;
        }

        /// <summary>
        /// Tries to retrieve an item from the cache.
        /// </summary>
        /// <param name="accountGuid">The account guid</param>
        /// <param name="item">The cached item, if the method succeeded.</param>
        /// <returns>True if the cache contains an item for the specified account; otherwise false.</returns>
        public virtual bool TryGetCachedItem(string? accountGuid, out TItem? item)
        {
            item = default;
            // Null or empty guids return before the lookup, since ConcurrentDictionary.TryGetValue
            // throws on a null key.
            if (string.IsNullOrEmpty(accountGuid))
            {
                return false;
            }

            return _CacheByAccount.TryGetValue(accountGuid, out item);
        }

        /// <summary>
        /// Stores an item in per-account cache.
        /// </summary>
        /// <param name="accountGuid">The key with which the cache is associated.</param>
        /// <param name="item">The item to store.</param>
        protected void ReplaceCache(string? accountGuid, TItem item)
        {
            // A null guid is ignored and leaves RefreshRequested unchanged.
            if (accountGuid is null)
            {
                return;
            }

            _CacheByAccount[accountGuid] = item;
            // One flag covers every account, so storing any account's item clears the pending
            // refresh for all of them.
            RefreshRequested = false;
        }
    }
}
