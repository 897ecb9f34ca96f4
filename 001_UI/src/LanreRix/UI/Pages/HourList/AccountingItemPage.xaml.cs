/*
 * Builds the code-behind for an accounting-item page that can produce a data template for a single
 * item. The template is a bordered card with a fixed-width coloured stripe on the left and a
 * column of bound labels on the right. Its style and colour are looked up by key through one
 * helper, which checks the page's own resources before the application's.
 */
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.Pages;

namespace LanreRix.UI.Pages.HourList;

public partial class AccountingItemPage : AppContentPage
{
	public AccountingItemPage() : base(null)
	{
		InitializeComponent();
    }

    private DataTemplate CreateAccountingItemDetailTemplate()
    {
        // The factory runs once for each templated item, so every item gets its own border, grid
        // and labels, and the bindings resolve against that item's binding context.
        return new DataTemplate(() =>
        {
            var border = new Border
            {
                Style = (Style)FindStaticResource("ContentFrame"),
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };

            var grid = new Grid();
            // Column 0 is a fixed 15 units wide for the stripe, and column 1 takes all the
            // remaining width for the details.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var colorStripe = new StackLayout();
            Grid.SetColumn(colorStripe, 0);
            colorStripe.BackgroundColor = (Color)FindStaticResource("GalbemexPurple");
            grid.Children.Add(colorStripe);

            var details = new VerticalStackLayout
            {
                Padding = new Thickness(5),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(details, 1);

            var costTypeLabel = new Label();
            costTypeLabel.SetBinding(Label.TextProperty, "CostTypeCodeAndName");
            costTypeLabel.SetBinding(Label.TextColorProperty, "ForeColor");
            details.Children.Add(costTypeLabel);

            var signatureInfo = new HorizontalStackLayout();
            // The info icon and the "signature not required" note show only while the bound
            // IgnoreTransferPay value is true.
            signatureInfo.SetBinding(VisualElement.IsVisibleProperty, "IgnoreTransferPay");
            signatureInfo.Children.Add(new Image
            {
                Source = ImageSource.FromFile("symb_info_12px.png"),
                Opacity = 0.7
            });
            signatureInfo.Children.Add(new Label
            {
                Text = AppLocalization.Term_SignatureNotRequired,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Margin = new Thickness(3, 0, 0, 0)
            });
            details.Children.Add(signatureInfo);

            var commentLabel = new Label();
            commentLabel.SetBinding(Label.TextProperty, "Comment");
            // The comment line stays hidden whenever the bound HasComment value is false.
            commentLabel.SetBinding(VisualElement.IsVisibleProperty, "HasComment");
            commentLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            details.Children.Add(commentLabel);

            var amountLabel = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            amountLabel.SetBinding(Label.TextProperty, "Amount");
            details.Children.Add(amountLabel);

            grid.Children.Add(details);
            border.Content = grid;
            return border;
        });
    }

    private object FindStaticResource(string key)
    {
        // Page-level resources win over application-level ones with the same key, and if neither
        // has the key the method returns null.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
