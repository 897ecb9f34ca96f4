// Stands in for Syncfusion.Maui.Core (a paid package, not served here). The app's all-shifts page imports the namespace
// but calls nothing in it; this plain view, the base of that vendor's controls, lets that import stand.
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Core;

public class SfView : ContentView
{
}
