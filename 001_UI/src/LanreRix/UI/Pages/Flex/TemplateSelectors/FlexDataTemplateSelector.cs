/*
 * Picks one of two templates for each flex history entry: a single label bound to a date heading's
 * text, or a two-column row with the period's clock times and its earned hours. Each template is
 * built once per selector and reused for every item of its kind.
 */
using LanreRix.UI.Converters;
using LanreRix.UI.Pages.Flex.ViewModels;

namespace LanreRix.UI.Pages.Flex.TemplateSelectors;

/// <summary>
///     Selects the template of a flex history entry: a date heading or a clocked period.
/// </summary>
public sealed class FlexDataTemplateSelector : DataTemplateSelector
{
    private readonly DataTemplate _HeaderTemplate = new DataTemplate(() =>
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, new Binding(nameof(FlexDateHeaderViewModel.DateText)));
        return label;
    });

    private readonly DataTemplate _PeriodTemplate = new DataTemplate(() =>
    {
        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var period = new Label();
        period.SetBinding(Label.TextProperty, new Binding(nameof(FlexPeriodViewModel.PeriodText)));
        grid.Children.Add(period);
        var earned = new Label();
        Grid.SetColumn(earned, 1);
        // The earned hours pass through FlexBalanceConverter and sit in the right column, which
        // sizes to its text while the times take the rest.
        earned.SetBinding(Label.TextProperty, new Binding(nameof(FlexPeriodViewModel.EarnedHours), converter: new FlexBalanceConverter()));
        grid.Children.Add(earned);
        return grid;
    });

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Any other item type throws, so the history list may hold only date headers and periods.
        return item switch
        {
            FlexDateHeaderViewModel => _HeaderTemplate,
            FlexPeriodViewModel => _PeriodTemplate,
            _ => throw new NotSupportedException()
        };
    }
}
