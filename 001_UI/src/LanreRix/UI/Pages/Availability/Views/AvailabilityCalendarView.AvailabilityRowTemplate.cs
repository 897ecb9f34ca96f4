/*
 * Builds the visual tree for one row of the availability calendar, creating a fresh set of views
 * on every call so that each row owns its own controls. The row is a three-column grid: text in a
 * stretching first column, a right arrow in the second, and an availability selector in the third,
 * the last two sized to their content. Tapping the text or the arrow runs the
 * NavigateToDetailsCommand of the enclosing AvailabilityCalendarView with the row's own item as
 * the parameter. The labels and the selector bind to properties of that item, so the template only
 * works when the row's BindingContext exposes LongName, CommentDisplayText and Availability.
 */
namespace LanreRix.UI.Pages.Availability.Views
{
	public sealed partial class AvailabilityCalendarView : global::Microsoft.Maui.Controls.ContentView
	{
		private sealed partial class AvailabilityRowTemplate
		{
			internal object LoadDataTemplate()
			{
				var grid = new global::Microsoft.Maui.Controls.Grid();
				grid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Star });
				grid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Auto });
				grid.ColumnDefinitions.Add(new global::Microsoft.Maui.Controls.ColumnDefinition { Width = global::Microsoft.Maui.GridLength.Auto });

				var stackLayout = new global::Microsoft.Maui.Controls.StackLayout();
				global::Microsoft.Maui.Controls.Grid.SetColumn(stackLayout, 0);
				// Zero spacing stacks the name and comment labels with no gap, leaving any spacing
				// to the style below.
				stackLayout.Spacing = 0D;
				// A dynamic resource re-applies the style if the resource changes.
				stackLayout.SetDynamicResource(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, "AvailabilityStackLayout");

				var tapGestureRecognizer = new global::Microsoft.Maui.Controls.TapGestureRecognizer();
				// FindAncestor resolves to the AvailabilityCalendarView control itself, not its
				// BindingContext, so the command must be a property of that view.
				tapGestureRecognizer.SetBinding(
					global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandProperty,
					new global::Microsoft.Maui.Controls.Binding(
						"NavigateToDetailsCommand",
						source: new global::Microsoft.Maui.Controls.RelativeBindingSource(
							global::Microsoft.Maui.Controls.RelativeBindingSourceMode.FindAncestor,
							typeof(global::LanreRix.UI.Pages.Availability.Views.AvailabilityCalendarView))));
				// The "." path passes the row's whole BindingContext, the item shown, as the
				// command parameter.
				tapGestureRecognizer.SetBinding(
					global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandParameterProperty,
					new global::Microsoft.Maui.Controls.Binding("."));
				stackLayout.GestureRecognizers.Add(tapGestureRecognizer);

				var longNameLabel = new global::Microsoft.Maui.Controls.Label();
				longNameLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("LongName"));
				longNameLabel.SetDynamicResource(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, "AvailabilityCategoryLabel");
				stackLayout.Children.Add(longNameLabel);

				var commentLabel = new global::Microsoft.Maui.Controls.Label();
				commentLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, new global::Microsoft.Maui.Controls.Binding("CommentDisplayText"));
				commentLabel.SetDynamicResource(global::Microsoft.Maui.Controls.VisualElement.StyleProperty, "AvailabilityCommentLabel");
				// Long comments end in an ellipsis instead of wrapping, which keeps row heights
				// even.
				commentLabel.LineBreakMode = global::Microsoft.Maui.LineBreakMode.TailTruncation;
				stackLayout.Children.Add(commentLabel);

				grid.Children.Add(stackLayout);

				var view = new global::Microsoft.Maui.Controls.ContentView();
				global::Microsoft.Maui.Controls.Grid.SetColumn(view, 1);
				// Horizontal padding of 8 on each side widens the arrow's tap area without adding
				// height.
				view.Padding = new global::Microsoft.Maui.Thickness(8D, 0D);

				// A separate recognizer, bound the same way, makes taps on the arrow navigate just
				// as taps on the text do.
				var arrowTapGestureRecognizer = new global::Microsoft.Maui.Controls.TapGestureRecognizer();
				arrowTapGestureRecognizer.SetBinding(
					global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandProperty,
					new global::Microsoft.Maui.Controls.Binding(
						"NavigateToDetailsCommand",
						source: new global::Microsoft.Maui.Controls.RelativeBindingSource(
							global::Microsoft.Maui.Controls.RelativeBindingSourceMode.FindAncestor,
							typeof(global::LanreRix.UI.Pages.Availability.Views.AvailabilityCalendarView))));
				arrowTapGestureRecognizer.SetBinding(
					global::Microsoft.Maui.Controls.TapGestureRecognizer.CommandParameterProperty,
					new global::Microsoft.Maui.Controls.Binding("."));
				view.GestureRecognizers.Add(arrowTapGestureRecognizer);

				var arrowImage = new global::Microsoft.Maui.Controls.Image();
				arrowImage.Source = global::Microsoft.Maui.Controls.ImageSource.FromFile("arrow_right_7px.png");
				// The arrow is decorative and repeats the text's tap action, so it is hidden from
				// screen readers.
				global::Microsoft.Maui.Controls.AutomationProperties.SetIsInAccessibleTree(arrowImage, false);
				view.Content = arrowImage;

				grid.Children.Add(view);

				// No tap recognizer is attached here, so taps on the selector go to the selector
				// and do not trigger navigation.
				var availabilitySelector = new global::LanreRix.UI.Pages.Availability.Views.AvailabilitySelector();
				global::Microsoft.Maui.Controls.Grid.SetColumn(availabilitySelector, 2);
				availabilitySelector.SetBinding(
					global::LanreRix.UI.Pages.Availability.Views.AvailabilitySelector.AvailabilityProperty,
					new global::Microsoft.Maui.Controls.Binding("Availability"));
				grid.Children.Add(availabilitySelector);

				return grid;
			}
		}
	}
}
