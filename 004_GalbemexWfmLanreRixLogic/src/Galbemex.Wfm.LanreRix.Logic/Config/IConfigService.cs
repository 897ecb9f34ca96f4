/*
 * Reads configuration: default values, the departments the caller may access, a feature map and
 * feature settings, and updates those settings either directly or from the API. The default
 * values, the department list and the feature map may come back null, while both feature-settings
 * reads are declared non-null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Config
{
    public interface IConfigService
    {
        Task<DefaultValueModel?> GetDefaultValuesAsync(CancellationToken cancellationToken = default);

        Task<IEnumerable<DepartmentModel>?> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken);

        Task<Dictionary<string, object>?> GetFeaturesAsync(CancellationToken cancellationToken);

        Task<FeatureSettings> GetFeatureSettingsAsync(CancellationToken cancellationToken = default);

        Task<FeatureSettings> GetUpdatedFeatureSettingsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// This update is synchronous even though it takes a token, so the caller gets no task to
        /// await.
        /// </summary>
        void UpdateFeatureSettings(FeatureSettings featureSettings, CancellationToken cancellationToken);

        Task UpdateFeatureSettingsFromApiAsync(CancellationToken cancellationToken);
    }
}
