/*
 * Names the self-service keys for extra request extended properties: status, processed by, last
 * processed, comment and processor comment. Each value matches the same-named key in
 * CalloutRequestExtendedProperties.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class ExtraRequestExtendedProperties
{
    public const string SelfServiceStatus = "selfServiceStatus";
    public const string SelfServiceProcessedBy = "selfServiceProcessedBy";
    public const string SelfServiceLastProcessed = "selfServiceLastProcessed";
    public const string SelfServiceComment = "selfServiceComment";
    public const string SelfServiceProcessorComment = "selfServiceProcessorComment";
}
