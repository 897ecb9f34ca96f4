// Stands in for CommunityToolkit.Maui (not served here). The availability calendar view imports
// CommunityToolkit.Maui.Views but calls nothing in it; this plain view lets that import stand.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views;

public class Popup : ContentView
{
}
