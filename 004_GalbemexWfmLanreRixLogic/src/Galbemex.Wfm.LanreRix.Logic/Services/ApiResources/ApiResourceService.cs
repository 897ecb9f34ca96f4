/*
 * Works out which versions of each server API resource the app may use, and announces changes.
 * RefreshAsync fetches feature toggles from the config service and resource versions from the
 * about service, then applies the absence toggle rule. UpdateCache turns the result into a
 * key-to-version-set map held in the shared cache wrapper. Refreshes run on each new access token,
 * on application resume, and lazily from IsResourceAvailable when no cache exists. Change messages
 * are computed against the old cache before the new map is stored, then published, so handlers
 * that query availability see the new state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.About;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;

namespace Galbemex.Wfm.LanreRix.Logic.Services.ApiResources
{
    public sealed class ApiResourceService : IApiResourceService
    {
        private readonly IConfigService _ConfigService;
        private readonly IAboutService _AboutService;
        private readonly IBus _Bus;
        private readonly ICacheWrapper<string, HashSet<string>> _CacheWrapper;

        public ApiResourceService(IConfigService configService, IAboutService aboutService, IBus bus, IApiResourceCache cacheWrapper)
        {
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
            _AboutService = aboutService ?? throw new ArgumentNullException(nameof(aboutService));
            _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
            _CacheWrapper = cacheWrapper ?? throw new ArgumentNullException(nameof(cacheWrapper));

#pragma warning disable AvoidAsyncVoid
            // Each new access token or app resume rebuilds the cache from fresh config and about
            // data, with no cancellation.
            bus.Subscribe<NewAccessTokenAcquiredMessage>(async _ => await RefreshAsync(CancellationToken.None));
            bus.Subscribe<ApplicationResumedMessage>(async _ => await RefreshAsync(CancellationToken.None));
#pragma warning restore AvoidAsyncVoid
        }

        /// <summary>
        /// Example: for CalendarV11 this is true only when the cache holds key "calendar" with
        /// "1.1" in its set. A null cache gets one refresh attempt; if config or about data was
        /// null, the cache stays null and the answer is false. T is built with new() only to read
        /// its Key and Version.
        /// </summary>
        public async Task<bool> IsResourceAvailable<T>(CancellationToken cancellationToken) where T : IApiResource, new()
        {
            if (_CacheWrapper.Cache == null)
            {
                await RefreshAsync(cancellationToken);
            }

            if (_CacheWrapper.Cache == null)
            {
                return false;
            }

            T resource = new T();
            return _CacheWrapper.Cache.TryGetValue(resource.Key, out HashSet<string> versions)
                && versions.Contains(resource.Version);
        }

        public async Task RefreshAsync(CancellationToken cancellationToken)
        {
            // Both requests start before either is awaited, so they run concurrently.
            var featureTask = _ConfigService.GetFeaturesAsync(cancellationToken);
            var aboutTask = _AboutService.GetAboutAsync();

            var features = await featureTask;
            var aboutModel = await aboutTask;

            // A missing half leaves the current cache and subscribers untouched.
            if (features is null || aboutModel is null)
            {
                return;
            }

            features = AdjustAbsenceFeature(features, aboutModel);

            // The "yesplease" toggle is renamed "availableshifts" and non-bool values are dropped,
            // so those resources fall back to the default-on rule in UpdateCache. Features holding
            // both "yesplease" and "availableshifts" make the first ToDictionary throw
            // ArgumentException out of RefreshAsync.
            var toggles = features
                .ToDictionary(
                    d => d.Key == "yesplease" ? "availableshifts" : d.Key,
                    d => d.Value)
                .Where(p => p.Value is bool)
                .ToDictionary(
                    p => p.Key,
                    p => (bool)p.Value);

            var versions = aboutModel.ApiResourceVersions
                .ToDictionary(p => p.Key, p => p.Value.ToList());

            UpdateCache(toggles, versions);
        }

        /// <summary>
        /// Acts only when the server lists absences version "6.0" and both toggles exist; the
        /// "absences" toggle is then forced to match "registerabsence", with null counting as
        /// false. Example: absences false with registerabsence true becomes true, and absences true
        /// with registerabsence false becomes false. The dictionary is changed in place.
        /// </summary>
        private Dictionary<string, object> AdjustAbsenceFeature(Dictionary<string, object> features, About.Models.AboutModel aboutModel)
        {
            aboutModel.ApiResourceVersions.TryGetValue("absences", out var serverVersionsForAbsences);
            if (serverVersionsForAbsences is not null && serverVersionsForAbsences.Contains("6.0"))
            {
                if (features.ContainsKey("absences") && features.ContainsKey("registerabsence"))
                {
                    features.TryGetValue("absences", out var absencesFeature);
                    features.TryGetValue("registerabsence", out var registerAbsenceFeature);

                    if (!(bool)(absencesFeature ?? false))
                    {
                        if ((bool)(registerAbsenceFeature ?? false))
                        {
                            features["absences"] = true;
                        }
                    }

                    // This reads the original absencesFeature, not the value just written, so at
                    // most one of the two branches changes the entry.
                    if ((bool)(absencesFeature ?? false))
                    {
                        if (!(bool)(registerAbsenceFeature ?? false))
                        {
                            features["absences"] = false;
                        }
                    }
                }
            }

            return features;
        }

        /// <summary>
        /// Every key the server reports gets an entry even with its toggle off, so turned-off
        /// resources appear with an empty set. Example: versions calendar [1.0, 2.0] and banks
        /// [1.0] with toggle banks=false give calendar {1.0, 2.0} and banks {}. A toggle absent
        /// from the list counts as on.
        /// </summary>
        private void UpdateCache(Dictionary<string, bool> toggles, Dictionary<string, List<string>> versions)
        {
            var keysAndValues = versions
                .SelectMany(
                    resource => resource.Value.Select(version => new ApiResource(resource.Key, version)))
                .ToList();

            var updatedCache = new Dictionary<string, HashSet<string>>();

            foreach (var keyAndValue in keysAndValues)
            {
                if (!toggles.TryGetValue(keyAndValue.Key, out bool toggleIsOn))
                {
                    // If toggle is not on the list, it's considered to be ON by default.
                    toggleIsOn = true;
                }

                if (!updatedCache.ContainsKey(keyAndValue.Key))
                {
                    updatedCache.Add(keyAndValue.Key, new HashSet<string>());
                }

                if (toggleIsOn)
                {
                    updatedCache[keyAndValue.Key].Add(keyAndValue.Version);
                }
            }

            // used to check which resources are no longer available
            var oldCacheKeys = _CacheWrapper.Cache?.Select(p => p.Key) ?? Array.Empty<string>();

            // if cache is not empty, we need to query if cache is still valid
            if (_CacheWrapper.Cache != null && !CacheIsConsistent(updatedCache))
            {
                // We need to reset cache since new feature toggles and availableshifts is not compatible with the old one.
                _CacheWrapper.Cache = null;
            }

            // Cache update should happen before message publishing,
            // since we need to re-query the cache on changed resources
            // to get the refreshed state.
            var messages = GetChangeMessages(updatedCache, oldCacheKeys);
            // The messages were already compared against the old map, or against null when the key
            // set changed.
            _CacheWrapper.Cache = updatedCache;

            foreach (var message in messages)
            {
                _Bus.Publish(message);
            }
        }

        /// <summary>
        /// Compares key sets only, so a version change under the same keys counts as consistent;
        /// having no current cache also counts as consistent.
        /// </summary>
        private bool CacheIsConsistent(Dictionary<string, HashSet<string>> updatedCache)
        {
            if (_CacheWrapper.Cache is null)
            {
                return true;
            }

            var currentCacheKeys = new HashSet<string>(_CacheWrapper.Cache.Keys);
            var updatedCacheKeys = new HashSet<string>(updatedCache.Keys);

            return currentCacheKeys.SetEquals(updatedCacheKeys);
        }

        /// <summary>
        /// Three passes collect messages: old keys gone from the new map; new keys that are absent
        /// from the current cache or whose versions differ; and current-cache keys gone from the
        /// new map. When called from UpdateCache, a changed key set has already nulled the cache.
        /// In that case each key with a message type is announced once and the last pass is
        /// skipped. oldCacheKeys still lists the previous keys, because its Select holds the
        /// previous dictionary rather than the wrapper.
        /// </summary>
        private List<object> GetChangeMessages(Dictionary<string, HashSet<string>> updatedCache, 
            IEnumerable<string> oldCacheKeys)
        {
            var messages = new List<object>();

            // loop only resource keys because enumeration is already filtered on versions.
            foreach (string oldCacheKey in oldCacheKeys.Where(oldCacheKey => !updatedCache.ContainsKey(oldCacheKey)).ToList())
            {
                var changeMessage = CreateChangeMessage(oldCacheKey);

                if (changeMessage != null)
                {
                    messages.Add(changeMessage);
                }
            }

            foreach (KeyValuePair<string, HashSet<string>> keyValuePair in updatedCache)
            {
                var resourceKey = keyValuePair.Key;
                var updatedVersionValues = keyValuePair.Value;
                var changeMessage = CreateChangeMessage(resourceKey);

                if (changeMessage != null)
                {
                    HashSet<string> currentVersionValues = new();
                    // A null cache or a missing key counts as a newly available resource.
                    if (_CacheWrapper.Cache?.TryGetValue(resourceKey, out currentVersionValues) != true)
                    {
                        messages.Add(changeMessage);
                        continue;
                    }

                    // Example: current {2.0} and updated {2.0, 2.1} differ, so a message is added;
                    // order alone never matters because sets are compared.
                    if (!currentVersionValues.SetEquals(updatedVersionValues))
                    {
                        messages.Add(changeMessage);
                    }
                }
            }

            if (_CacheWrapper.Cache is null)
            {
                return messages;
            }

            foreach (var cachePair in _CacheWrapper.Cache)
            {
                var resourceKey = cachePair.Key;
                var changeMessage = CreateChangeMessage(resourceKey);
                if (changeMessage != null && !updatedCache.ContainsKey(resourceKey))
                {
                    messages.Add(changeMessage);
                }
            }

            return messages;
        }

        /// <summary>
        /// Returns null for "config" and any unlisted key, so those resources never raise
        /// availability messages.
        /// </summary>
        private object CreateChangeMessage(string resourceKey)
        {
            return resourceKey switch
            {
                "calendar" => new CalendarAvailabilityChangedMessage(),
                "absences" => new AbsencesAvailabilityChangedMessage(),
                "extra" => new ExtraAvailabilityChangedMessage(),
                "availableshifts" => new AvailableShiftsAvailabilityChangedMessage(),
                "banks" => new BanksAvailabilityChangedMessage(),
                "callouts" => new CalloutsAvailabilityChangedMessage(),
                "colleagues" => new ColleaguesAvailabilityChangedMessage(),
                "flexitime" => new FlexitimeAvailabilityChangedMessage(),
                "timesheets" => new HourListAvailabilityChangedMessage(),
                "workschedule" => new WorkbookAvailabilityChangedMessage(),
                "availability" => new AvailabilityAvailabilityChangedMessage(),
                "requests" => new RequestsAvailabilityChangedMessage(),
                _ => null
            };
        }

        /// <summary>
        /// Pairs one key with one version so UpdateCache can flatten the server's version lists.
        /// </summary>
        private class ApiResource : IApiResource
        {
            public ApiResource(string key, string version)
            {
                Key = key;
                Version = version;
            }

            public string Key { get; }
            public string Version { get; }
        }
    }
}
