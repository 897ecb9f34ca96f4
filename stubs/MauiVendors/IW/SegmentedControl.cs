// Stands in for IW.Maui.SegmentedControl (not served here). The app's all-shifts page imports the namespace for its
// view switch but calls nothing on it; this plain control lets that import stand.
using Microsoft.Maui.Controls;

namespace IW.Maui.SegmentedControl;

public class SegmentedControl : View
{
}
