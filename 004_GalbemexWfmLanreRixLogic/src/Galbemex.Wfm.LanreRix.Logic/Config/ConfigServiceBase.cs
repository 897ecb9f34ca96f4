/*
 * Shared logic for versioned config services: subclasses supply raw entities through three
 * abstract fetch methods, and this class maps them to models and derives feature settings from the
 * feature dictionary. Default values and departments go through injected model factories, while
 * features pass through unchanged. Feature settings live in one in-memory field that is filled
 * lazily on first read and replaced on refresh or on an explicit update. Every refresh that finds
 * features also publishes a FeatureSettingsUpdatedMessage on the bus. Default values, features and
 * departments are not stored here, so each of those calls fetches again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.Gat.MessageBus;

namespace Galbemex.Wfm.LanreRix.Logic.Config
{
    internal abstract class ConfigServiceBase : RestServiceBase
    {
        /// <summary>
        /// Null until the first refresh that finds features or the first UpdateFeatureSettings
        /// call; a refresh that finds none leaves it as it was.
        /// </summary>
        private FeatureSettings? _FeatureSettings;

        private readonly IModelFactory<DefaultValueEntity, DefaultValueModel> _ConfigModelFactory;
        private readonly IModelFactory<Department, DepartmentModel> _DepartmentModelFactory;
        private readonly IBus _Bus;

        protected ConfigServiceBase(IModelFactory<DefaultValueEntity, DefaultValueModel> configModelFactory,
            IModelFactory<Department, DepartmentModel> departmentModelFactory,
            IBus bus)
        {
            _ConfigModelFactory = configModelFactory ?? throw new ArgumentNullException(nameof(configModelFactory));
            _DepartmentModelFactory = departmentModelFactory ?? throw new ArgumentNullException(nameof(departmentModelFactory));
            _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        }

        public async Task<DefaultValueModel?> GetDefaultValuesAsync(CancellationToken cancellationToken)
        {
            // A null entity short-circuits to null without calling the factory.
            var value = await InternalGetDefaultValuesAsync(cancellationToken);

            if(value is null)
            {
                return null;
            }

            // The factory maps collections, so the single entity is wrapped in a one-item list and
            // the first model is taken; FirstOrDefault yields null if the factory produces none.
            var values = new List<DefaultValueEntity>() { value };

            return _ConfigModelFactory.CreateModels(values).FirstOrDefault();
        }

        public async Task<IEnumerable<DepartmentModel>?> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
        {
            var value = await InternalGetAccessibleDepartmentsAsync(cancellationToken);

            if(value is null)
            {
                return null;
            }

            return _DepartmentModelFactory.CreateModels(value);
        }

        public Task<Dictionary<string, object>?> GetFeaturesAsync(CancellationToken cancellationToken)
        {
            return InternalGetFeaturesAsync(cancellationToken);
        }

        /// <summary>
        /// Stores the given settings as they are; no bus message is sent and the token is not used.
        /// </summary>
        public void UpdateFeatureSettings(FeatureSettings featureSettings, CancellationToken cancellationToken)
        {
            _FeatureSettings = featureSettings;
        }

        public async Task UpdateFeatureSettingsFromApiAsync(CancellationToken cancellationToken)
        {
            var features = await InternalGetFeaturesAsync(cancellationToken);

            // With no features, the previous settings stay in place and nothing is published.
            if(features is null)
            {
                return;
            }

            // Each flag is read by its key, and a missing key gives false for booleans and 0 for
            // the comment length, so an empty dictionary yields settings that are all false and 0.
            var newSettings = new FeatureSettings()
            {
                FlexitimeStrict = GetBooleanFeatureValue(features, "flexitime:strict"),
                FlexitimeCommentLength = GetIntFeatureValue(features, "flexitime:changecommentminlength"),
                AllowAbsenceRequestRegistration = GetBooleanFeatureValue(features, "registerabsence"),
                AllowExtraRequestRegistration = GetBooleanFeatureValue(features, "extra"),
                AllowUsageAndErrorReportingToThirdParty = GetBooleanFeatureValue(features, "allowUsageAndErrorReportingToThirdParty"),
                IsPinCodeRequired = GetBooleanFeatureValue(features, "requirePinCode"),
                AllowFingerprint = GetBooleanFeatureValue(features, "allowFingerprint"),
                AllowFaceRecognition = GetBooleanFeatureValue(features, "allowFaceRecognition"),
                AllowShowTasks = GetBooleanFeatureValue(features, "tasks")
            };

            _FeatureSettings = newSettings;
            // The field is set before publishing, so anything that reads GetFeatureSettingsAsync
            // after the message sees the new settings.
            _Bus.Publish(new FeatureSettingsUpdatedMessage(newSettings));
        }

        private bool GetBooleanFeatureValue(Dictionary<string, object> features, string key)
        {
            // True only for a boxed bool true; a string "true" or the number 1 under the key gives
            // false.
            return features.TryGetValue(key, out var value) && value is bool && (bool)value;
        }

        private int GetIntFeatureValue(Dictionary<string, object> features, string key)
        {
            // The TryGetValue result is ignored, so a missing key leaves value null and
            // Convert.ToInt32(null) returns 0; a string "5" converts to 5, while a non-numeric
            // string throws FormatException.
            features.TryGetValue(key, out var value);
            return Convert.ToInt32(value);
        }

        public async Task<FeatureSettings> GetFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            // Lazy load: the API is called only while nothing has been stored, meaning on the
            // first read or after refreshes that found no features.
            if(_FeatureSettings is null)
            {
                await UpdateFeatureSettingsFromApiAsync(cancellationToken);
            }

            // If the refresh found no features, a fresh default is returned but not stored, so the
            // next call tries the API again.
            return _FeatureSettings ?? new FeatureSettings();
        }

        public async Task<FeatureSettings> GetUpdatedFeatureSettingsAsync(CancellationToken cancellationToken)
        {
            // Always refetches; if nothing comes back, the last stored settings are returned, or a
            // new default if none were ever stored.
            await UpdateFeatureSettingsFromApiAsync(cancellationToken);

            return _FeatureSettings ?? new FeatureSettings();
        }

        /// <summary>
        /// A null from any of these makes the public methods above return null or keep the old
        /// settings.
        /// </summary>
        protected abstract Task<DefaultValueEntity?> InternalGetDefaultValuesAsync(CancellationToken cancellationToken);

        protected abstract Task<Dictionary<string, object>?> InternalGetFeaturesAsync(CancellationToken cancellationToken);

        protected abstract Task<IEnumerable<Department>?> InternalGetAccessibleDepartmentsAsync(CancellationToken cancellationToken);
    }
}
