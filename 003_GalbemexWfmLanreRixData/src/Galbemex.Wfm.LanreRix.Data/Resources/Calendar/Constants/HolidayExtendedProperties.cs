/*
 * Names the keys flagging whether a holiday is a red day or a public free day.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class HolidayExtendedProperties
{
    public const string IsRedDay = "isRedDay";
    public const string IsPublicFreeDay = "isPublicFreeDay";
}
