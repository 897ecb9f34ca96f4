// Stands in for MAUI's layouts (Microsoft.Maui.Controls is not served here): they hold their children, so that
// the app's code-built views can be put together and get the BindingContext; nothing is measured or drawn.
using Microsoft.Maui.Layouts;

namespace Microsoft.Maui.Controls
{
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Of<Layout>(nameof(Padding), typeof(Thickness));

        protected Layout() => Children = new ElementCollection<View>(this);

        /// <summary>
        /// Unlike MAUI's Layout, which is itself an IList&lt;IView&gt; of its children, this one
        /// only holds them in Children, typed as View.
        /// </summary>
        public IList<View> Children { get; }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }
    }

    public enum StackOrientation { Vertical, Horizontal }

    public abstract class StackBase : Layout
    {
        public static readonly BindableProperty SpacingProperty = BindableProperty.Of<StackBase>(nameof(Spacing), typeof(double));

        public double Spacing { get => (double)GetValue(SpacingProperty)!; set => SetValue(SpacingProperty, value); }
    }

    public class StackLayout : StackBase
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Of<StackLayout>(nameof(Orientation), typeof(StackOrientation));

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty)!; set => SetValue(OrientationProperty, value); }
    }

    public class VerticalStackLayout : StackBase
    {
    }

    public class HorizontalStackLayout : StackBase
    {
    }

    public class Grid : Layout
    {
        /// <summary>
        /// Row and Column take negative values here; MAUI rejects them.
        /// </summary>
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);

        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
    }

    public sealed class RowDefinition
    {
        public GridLength Height { get; set; } = GridLength.Star;
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; } = GridLength.Star;
    }

    public class FlexLayout : Layout
    {
        public static readonly BindableProperty JustifyContentProperty = BindableProperty.Of<FlexLayout>(nameof(JustifyContent), typeof(FlexJustify));

        public FlexJustify JustifyContent { get => (FlexJustify)GetValue(JustifyContentProperty)!; set => SetValue(JustifyContentProperty, value); }
    }

    // The calendar pages name theirs (x:Name) to hold the floating menu over the calendar; children keep no bounds here.
    public class AbsoluteLayout : Layout
    {
    }
}

namespace Microsoft.Maui.Controls.Compatibility
{
    // The base of MAUI's one-child views (ContentView, Frame, ScrollView), named in the app's styles for its Padding.
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Of<Layout>(nameof(Padding), typeof(Thickness));

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty)!; set => SetValue(PaddingProperty, value); }
    }
}

namespace Microsoft.Maui.Layouts
{
    public enum FlexJustify { Start, Center, End, SpaceBetween, SpaceAround, SpaceEvenly }
}
