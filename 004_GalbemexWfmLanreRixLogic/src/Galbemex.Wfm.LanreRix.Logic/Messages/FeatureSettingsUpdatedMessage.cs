/*
 * Wraps a FeatureSettings instance for publishing. The reference is stored as given, with no null
 * check.
 */
using Galbemex.Wfm.LanreRix.Logic.Config.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class FeatureSettingsUpdatedMessage
    {
        public FeatureSettingsUpdatedMessage(FeatureSettings featureSettings)
        {
            FeatureSettings = featureSettings;
        }

        public FeatureSettings FeatureSettings { get; }
    }
}
