// Stands in for MAUI's shapes and internals namespaces (Microsoft.Maui.Controls is not served here): the app's XAML
// draws an Ellipse and a Line and its code imports these namespaces; nothing is drawn here.
namespace Microsoft.Maui.Controls.Shapes
{
    public abstract class Shape : View
    {
    }

    public sealed class Ellipse : Shape
    {
    }

    public sealed class Line : Shape
    {
    }
}

namespace Microsoft.Maui.Controls.Internals
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
