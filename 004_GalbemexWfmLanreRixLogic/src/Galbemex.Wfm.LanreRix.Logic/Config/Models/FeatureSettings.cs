/*
 * Mutable set of feature flags and a flexitime comment length, read and written through the
 * configuration services.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Config.Models
{
    public sealed class FeatureSettings
    {
        public bool FlexitimeStrict { get; set; }
        /// <summary>
        /// No range is enforced here; any int value, including zero or a negative number, is
        /// accepted.
        /// </summary>
        public int FlexitimeCommentLength { get; set; }

        public bool IsPinCodeRequired { get; set; }

        public bool AllowFingerprint { get; set; }

        public bool AllowFaceRecognition { get; set; }

        public bool AllowAbsenceRequestRegistration { get; set; }

        public bool AllowExtraRequestRegistration { get; set; }

        public bool AllowUsageAndErrorReportingToThirdParty { get; set; }

        public bool AllowShowTasks { get; set; }
    }
}
