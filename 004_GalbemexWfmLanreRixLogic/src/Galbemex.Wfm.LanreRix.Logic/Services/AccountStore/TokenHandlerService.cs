/*
 * Hands out tokens for whichever account the account service currently has selected. Refresh
 * tokens are read from the account store's secure storage lookup and kept in an in-memory cache
 * per account guid, so repeat reads skip storage. SaveRefreshToken writes to the store first, then
 * refreshes or evicts the cache entry. The access token is read from the selected account on each
 * call and is not cached here.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;

namespace Galbemex.Wfm.LanreRix.Logic.Services.AccountStore
{
    public sealed class TokenHandlerService : ITokenHandler
    {
        private readonly IAccountStoreService _AccountStoreService;
        private readonly IAccountService _AccountService;

        public TokenHandlerService(IAccountStoreService accountStoreService, IAccountService accountService)
        {
            _AccountStoreService = accountStoreService ?? throw new ArgumentNullException(nameof(accountStoreService));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
        }

        /// <summary>
        /// Re-queried on every access, so it follows account switches; null when no account is
        /// selected.
        /// </summary>
        public string AccountGuid => _AccountService.GetSelectedAccount()?.Guid;

        public async Task<string> GetRefreshTokenAsync()
        {
            var currentAccount = _AccountService.GetSelectedAccount();
            if (currentAccount is null)
            {
                return null;
            }

            var accountGuid = currentAccount.Guid;
            return await GetRefreshTokenAsync(accountGuid);
        }

        public async Task<string> GetRefreshTokenAsync(string accountGuid)
        {
            if (accountGuid is null)
            {
                throw new ArgumentNullException(nameof(accountGuid));
            }

            // A cache hit skips storage entirely, so a token changed in the store by any path
            // other than SaveRefreshToken stays stale here until its entry is replaced or removed.
            if (_RefreshTokenCache.TryGetValue(accountGuid, out RefreshTokenCache cache))
            {
                return cache.RefreshToken;
            }

            var lookup = await _AccountStoreService.GetAccountSecureStorageLookupAsync(accountGuid);
            // A null lookup and a missing key both give null; nothing is cached then, so the next
            // call reads storage again.
            if (lookup?.TryGetValue(CredentialStorageKeys.RefreshToken, out var refreshToken) != true)
            {
                return null;
            }

            // AddOrUpdate because another caller may have cached the same guid since the miss
            // above; the value written last wins.
            _RefreshTokenCache.AddOrUpdate(accountGuid,
                new RefreshTokenCache(accountGuid, refreshToken),
                (key, _) => new RefreshTokenCache(key, refreshToken));

            return refreshToken;
        }

        public void SaveRefreshToken(string refreshToken)
        {
            var currentAccount = _AccountService.GetSelectedAccount();
            if (currentAccount is null)
            {
                return;
            }

            // Storage is written first, null included; if this call throws, the cache keeps its
            // previous entry.
            _AccountStoreService.SaveRefreshToken(currentAccount.Guid, refreshToken);

            // Null means clear: RefreshTokenCache rejects null, so the entry is evicted and the
            // next read falls back to storage.
            if (refreshToken is null)
            {
                _RefreshTokenCache.TryRemove(currentAccount.Guid, out _);
            }
            else
            {
                _RefreshTokenCache.AddOrUpdate(currentAccount.Guid,
                    new RefreshTokenCache(currentAccount.Guid, refreshToken),
                    (key, _) => new RefreshTokenCache(key, refreshToken));
            }
        }

        public string GetAccessToken()
        {
            return _AccountService.GetSelectedAccount()?.AccessToken;
        }

        public bool HasAccount => _AccountService.GetSelectedAccount() != null;

        /// <summary>
        /// Keyed by account guid and shared by both read overloads and SaveRefreshToken.
        /// </summary>
        private readonly ConcurrentDictionary<string, RefreshTokenCache> _RefreshTokenCache =
            new ConcurrentDictionary<string, RefreshTokenCache>();

        private sealed class RefreshTokenCache
        {
            public RefreshTokenCache(string accountGuid, string refreshToken)
            {
                AccountGuid = accountGuid ?? throw new ArgumentNullException(nameof(accountGuid));
                RefreshToken = refreshToken ?? throw new ArgumentNullException(nameof(refreshToken));
            }

            public string AccountGuid { get; }
            public string RefreshToken { get; }
        }
    }
}
