/*
 * Forwards each configuration request to a version-specific implementation that the factory picks
 * anew on every call, so a change of app state or server resource version takes effect on the next
 * request. Every method first awaits the factory's Create and then delegates, passing the same
 * cancellation token. The only state held is the factory itself. GetUpdatedFeatureSettingsAsync is
 * the one method that chains two calls: a refresh from the API and then a read.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Factories;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Config
{
    public sealed class ConfigService : IRestConfigService, IConfigService
    {
        private readonly IConfigServiceFactory _ConfigServiceFactory;

        public ConfigService(IConfigServiceFactory configServiceFactory)
        {
            // Failing here surfaces a missing registration at construction rather than on the
            // first request.
            _ConfigServiceFactory = configServiceFactory ?? throw new ArgumentNullException(nameof(configServiceFactory));
        }

        public async Task<DefaultValueModel> GetDefaultValuesAsync(CancellationToken cancellationToken)
        {
            // Create may query the about service for resource versions, so each call here can
            // involve a network round trip before the real work starts.
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            return await impl.GetDefaultValuesAsync(cancellationToken);
        }

        public async Task<IEnumerable<DepartmentModel>> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
        {
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            return await impl.GetAccessibleDepartmentsAsync(cancellationToken);
        }

        public async Task<Dictionary<string, object>> GetFeaturesAsync(CancellationToken cancellationToken)
        {
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            return await impl.GetFeaturesAsync(cancellationToken);
        }

        public async void UpdateFeatureSettings(FeatureSettings features, CancellationToken cancellationToken)
        {
            // The implementation is resolved before any settings are handed over, so the target
            // version is whichever one the factory selects at that moment.
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            impl.UpdateFeatureSettings(features, cancellationToken);
        }

        public async Task UpdateFeatureSettingsFromApiAsync(CancellationToken cancellationToken)
        {
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            await impl.UpdateFeatureSettingsFromApiAsync(cancellationToken);
        }

        public async Task<FeatureSettings> GetFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            return await impl.GetFeatureSettingsAsync(cancellationToken);
        }

        public async Task<FeatureSettings> GetUpdatedFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            // A single implementation is resolved and used for both steps, so the read comes from
            // the same version that was just refreshed, even if the app state changes in between.
            var impl = await _ConfigServiceFactory.Create(cancellationToken);
            await impl.UpdateFeatureSettingsFromApiAsync(cancellationToken);
            return await impl.GetFeatureSettingsAsync(cancellationToken);
        }
    }
}
