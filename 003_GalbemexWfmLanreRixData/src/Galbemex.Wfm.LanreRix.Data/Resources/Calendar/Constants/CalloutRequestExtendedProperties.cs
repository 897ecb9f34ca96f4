/*
 * Names the string keys for callout request extended properties: the parent shift's id and key,
 * self-service status, processor, last processing time, comment and processor comment, an assigned
 * reason code, and a shift category key. ReasonCodeKey shares its value with
 * CalloutExtendedProperties.ReasonCodeKey.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class CalloutRequestExtendedProperties
{
    public const string ParentShiftId = "selfServiceParentShiftId";
    public const string ParentShiftKey = "selfServiceParentShiftKey";
    public const string SelfServiceStatus = "selfServiceStatus";
    public const string SelfServiceProcessedBy = "selfServiceProcessedBy";
    public const string SelfServiceLastProcessed = "selfServiceLastProcessed";
    public const string SelfServiceComment = "selfServiceComment";
    /// <summary>
    /// The key to obtain an assigned reason code.
    /// </summary>
    public const string ReasonCodeKey = "overtimeCodeKey";
    public const string SelfServiceProcessorComment = "selfServiceProcessorComment";
    public const string ShiftCategoryKey = "shiftCategoryKey";
}
