// Stands in for Syncfusion.Maui.Calendar (a paid package, not served here). The app's all-shifts page imports the
// namespace for its calendar control but calls nothing on it; this plain control lets that import stand.
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Calendar;

public class SfCalendar : View
{
}
