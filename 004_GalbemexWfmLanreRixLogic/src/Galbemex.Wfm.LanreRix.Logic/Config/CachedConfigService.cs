/*
 * Wraps a REST-backed config service so that default values, feature flags, accessible departments
 * and feature settings are served through per-account caches, each keyed by the currently selected
 * account. Each cache is built with the message bus, the app states and one of the private loader
 * methods at the end of the class, and every loader forwards to the wrapped service. A cache that
 * needs data therefore ends in a call to that service. Explicit feature-settings updates and
 * forced refreshes skip the caches and go straight to the wrapped service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Gat.MessageBus;

namespace Galbemex.Wfm.LanreRix.Logic.Config
{
    internal sealed class CachedConfigService : ServiceBase, IConfigService
    {
        /// <summary>
        /// Held as IConfigService though supplied as IRestConfigService; every loader and
        /// pass-through call below reaches the REST service through this field.
        /// </summary>
        private readonly IConfigService _ConfigService;
        private readonly IAccountService _AccountService;
        /// <summary>
        /// There is one cache per kind of data, and each gets its loader in the constructor; the
        /// cache key is the selected account GUID passed on every read.
        /// </summary>
        private readonly AccountCache<DefaultValueModel> _DefaultValuesCache;
        private readonly AccountCache<Dictionary<string, object>> _FeaturesCache;
        private readonly AccountCache<IEnumerable<DepartmentModel>> _AccessibleDepartmentsCache;
        private readonly AccountCache<FeatureSettings> _FeaturesSettingsCache;

        public CachedConfigService(IRestConfigService configService, IAccountService accountService, IBus bus, IAppStates appStates) : base(accountService)
        {
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
            // Each loader is a method group bound to this instance, and it reads _ConfigService
            // only when the cache invokes it.
            _DefaultValuesCache = new AccountCache<DefaultValueModel>(bus, GetDefaultValuesFromApiAsync, appStates);
            _FeaturesCache = new AccountCache<Dictionary<string, object>>(bus, GetFeaturesFromApiAsync, appStates);
            _AccessibleDepartmentsCache = new AccountCache<IEnumerable<DepartmentModel>>(bus, GetAccessibleDepartmentsFromApiAsync, appStates);
            _FeaturesSettingsCache = new AccountCache<FeatureSettings>(bus, GetFeatureSettingsFromApiAsync, appStates);
        }

        public async Task<DefaultValueModel> GetDefaultValuesAsync(CancellationToken cancellationToken)
        {
            // A null from the cache is replaced by a model built from an empty string, so callers
            // get a non-null model here.
            return await _DefaultValuesCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken).ConfigureAwait(false) ?? new DefaultValueModel(string.Empty);
        }

        public async Task<IEnumerable<DepartmentModel>> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
        {
            // Unlike the default-values and feature-settings getters, this passes a null from the
            // cache on to the caller unchanged.
            return await _AccessibleDepartmentsCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken).ConfigureAwait(false);
        }

        public Task<Dictionary<string, object>> GetFeaturesAsync(CancellationToken cancellationToken)
        {
            // Returns the cache task directly, with no await and no fallback, so a null dictionary
            // reaches the caller.
            return _FeaturesCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken);
        }

        public async Task<FeatureSettings> GetFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            return await _FeaturesSettingsCache.GetCachedItem(GetSelectedAccountGuid(), cancellationToken).ConfigureAwait(false) ?? new FeatureSettings();
        }

        /// <summary>
        /// Goes around _FeaturesSettingsCache: the wrapped service refetches, and the cache field
        /// is not written here.
        /// </summary>
        public async Task<FeatureSettings> GetUpdatedFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            return await _ConfigService.GetUpdatedFeatureSettingsAsync(cancellationToken).ConfigureAwait(false) ?? new FeatureSettings();
        }

        /// <summary>
        /// Only the wrapped service's stored settings change; this call does not touch the entry
        /// held in _FeaturesSettingsCache.
        /// </summary>
        public void UpdateFeatureSettings(FeatureSettings features, CancellationToken cancellationToken)
        {
            _ConfigService.UpdateFeatureSettings(features, cancellationToken);
        }

        public Task UpdateFeatureSettingsFromApiAsync(CancellationToken cancellationToken)
        {
            return _ConfigService.UpdateFeatureSettingsFromApiAsync(cancellationToken);
        }

        /// <summary>
        /// These four loaders are the only way the caches reach the wrapped service, and each
        /// receives just the token, not the account key the cache was read with.
        /// </summary>
        private Task<DefaultValueModel> GetDefaultValuesFromApiAsync(CancellationToken cancellationToken)
        {
            return _ConfigService.GetDefaultValuesAsync(cancellationToken);
        }

        private Task<Dictionary<string, object>> GetFeaturesFromApiAsync(CancellationToken cancellationToken)
        {
            return _ConfigService.GetFeaturesAsync(cancellationToken);
        }

        private Task<FeatureSettings> GetFeatureSettingsFromApiAsync(CancellationToken cancellationToken)
        {
            return _ConfigService.GetFeatureSettingsAsync(cancellationToken);
        }

        private Task<IEnumerable<DepartmentModel>> GetAccessibleDepartmentsFromApiAsync(CancellationToken cancellationToken)
        {
            return _ConfigService.GetAccessibleDepartmentsAsync(cancellationToken);
        }
    }
}
