/*
 * Supplies fixed string identifiers for analytics events, each exposed as a read-only static
 * property returning a constant.
 */
namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;

public static class AnalyticsEventId
{
    public static string AppState => "GG_STATE";

    public static string DeviceInformation => "GG_DEVICE_INFO";

    public static string ApiInformation => "GG_API_INFO";

    public static string AppNavigation => "GG_NAVIGATION";

    public static string AnalyticsState => "GG_ANALYTICS";
}
