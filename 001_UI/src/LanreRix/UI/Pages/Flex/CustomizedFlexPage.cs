/*
 * Builds the flex time page in code: a balance header colored by the sign of the balance, a
 * tappable clock, a comment editor, in/out buttons styled by SegmentButtonIndex, and the period
 * history list.
 */
using LanreRix.Resources;
using LanreRix.UI.Converters;
using LanreRix.UI.Pages.Flex.ViewModels;
using LanreRix.UI.Pages.Flex.TemplateSelectors;
using LanreRix.UI.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace LanreRix.UI.Pages.Flex;

public partial class CustomizedFlexPage : LanreRix.UI.BaseClasses.Pages.AppContentPage
{
    public CustomizedFlexPage(CustomizedFlexViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
    private void InitializeComponent()
    {
        var resources = new ResourceDictionary();
        Resources = resources;

        var flexConverter = new FlexBalanceConverter();
        resources.Add("FlexConverter", flexConverter);
        var flexDataTemplateSelector = new FlexDataTemplateSelector();
        resources.Add("FlexDataTemplateSelector", flexDataTemplateSelector);

        var commentStyle = new Style(typeof(PlaceholderEditor));
        commentStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill });
        commentStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        commentStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) });
        resources.Add("Comment", commentStyle);

        var flexFrameStyle = new Style(typeof(Frame));
        flexFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindAppResource("GalbemexWhite") });
        flexFrameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(18, 18, 18, 18) });
        resources.Add("FlexFrame", flexFrameStyle);

        var commentFrameStyle = new Style(typeof(Frame));
        commentFrameStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindAppResource("GalbemexSilver") });
        commentFrameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 12) });
        commentFrameStyle.Setters.Add(new Setter { Property = global::Microsoft.Maui.Controls.Compatibility.Layout.PaddingProperty, Value = new Thickness(4, 0, 4, 0) });
        resources.Add("CommentFrame", commentFrameStyle);

        var balanceHeaderStyle = new Style(typeof(Label));
        balanceHeaderStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });
        balanceHeaderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        balanceHeaderStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindAppResource("GalbemexHeaderSize") });
        balanceHeaderStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexBlack") });
        balanceHeaderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 18, 0, 0) });
        resources.Add("BalanceHeader", balanceHeaderStyle);

        var balanceStyle = new Style(typeof(Label));
        balanceStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 40d });
        balanceStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        balanceStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });
        balanceStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexGreen") });
        balanceStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) });
        resources.Add("Balance", balanceStyle);

        var lastClockedStyle = new Style(typeof(Label));
        lastClockedStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindAppResource("GalbemexMediumSubSize") });
        lastClockedStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexBlack") });
        lastClockedStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(6, 0, 0, 0) });
        resources.Add("LastClocked", lastClockedStyle);

        var clockHeaderStyle = new Style(typeof(Label));
        clockHeaderStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindAppResource("GalbemexMediumSubSize") });
        clockHeaderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        clockHeaderStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexWarmGray") });
        clockHeaderStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) });
        resources.Add("ClockHeader", clockHeaderStyle);

        var clockStyle = new Style(typeof(Label));
        clockStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindAppResource("GalbemexXlHeaderSize") });
        clockStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        clockStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
        clockStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexBlack") });
        clockStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) });
        resources.Add("Clock", clockStyle);

        var flexButtonLayoutStyle = new Style(typeof(FlexLayout));
        flexButtonLayoutStyle.Setters.Add(new Setter { Property = FlexLayout.JustifyContentProperty, Value = FlexJustify.SpaceEvenly });
        flexButtonLayoutStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
        resources.Add("FlexButtonLayout", flexButtonLayoutStyle);

        var flexButtonWhiteStyle = new Style(typeof(Button)) { BasedOn = (Style)FindAppResource("GalbemexSilverButton") };
        flexButtonWhiteStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(2, 0, 2, 0) });
        flexButtonWhiteStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        flexButtonWhiteStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 150d });
        flexButtonWhiteStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = FindAppResource("GalbemexBlack") });
        resources.Add("FlexButtonWhite", flexButtonWhiteStyle);

        var flexButtonsStyle = new Style(typeof(Button)) { BasedOn = (Style)FindAppResource("GalbemexActionButton") };
        flexButtonsStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(2, 0, 2, 0) });
        flexButtonsStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        flexButtonsStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 150d });
        resources.Add("FlexButtons", flexButtonsStyle);

        var flexListViewStyle = new Style(typeof(CollectionView));
        flexListViewStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
        resources.Add("FlexListViewStyle", flexListViewStyle);

        var flexListGroupingLabelStyle = new Style(typeof(Label));
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 12, 0, 12) });
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.End });
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = FindAppResource("GalbemexSilver") });
        flexListGroupingLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindAppResource("GalbemexMainSize") });
        resources.Add("FlexListGroupingLabel", flexListGroupingLabelStyle);

        Title = AppLocalization.CustomizedFlexPage_Title;
        SetValue(VisualElement.BackgroundColorProperty, FindAppResource("GalbemexSilver"));

        var grid = new Grid();
        grid.SetValue(VisualElement.StyleProperty, FindAppResource("DefaultContentPageGridStyle"));
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

        var header = new VerticalStackLayout();

        var balanceHeader = new Label { Text = AppLocalization.Term_Balance, Style = balanceHeaderStyle };
        header.Children.Add(balanceHeader);

        var balance = new Label();
        balance.SetBinding(Label.TextProperty, new Binding("FlexBalance", converter: flexConverter));
        balance.Style = balanceStyle;
        var positiveTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("HasPositiveFlexBalance"), Value = "True" };
        positiveTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexGreen") });
        balance.Triggers.Add(positiveTrigger);
        var negativeTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("HasPositiveFlexBalance"), Value = "False" };
        negativeTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindAppResource("GalbemexRed") });
        balance.Triggers.Add(negativeTrigger);
        header.Children.Add(balance);

        var lastStampLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 0
        };
        var lastStampLabel = new Label { Text = AppLocalization.Flex_LastStamp, Style = lastClockedStyle };
        lastStampLayout.Children.Add(lastStampLabel);
        var clockButtonText = new Label();
        clockButtonText.SetBinding(Label.TextProperty, new Binding("ClockButtonText"));
        clockButtonText.Style = lastClockedStyle;
        lastStampLayout.Children.Add(clockButtonText);
        var flexTimeStamp = new Label();
        flexTimeStamp.SetBinding(Label.TextProperty, new Binding("FlexTimeStamp"));
        flexTimeStamp.Style = lastClockedStyle;
        lastStampLayout.Children.Add(flexTimeStamp);
        header.Children.Add(lastStampLayout);

        var flexFrame = new Frame { Style = flexFrameStyle };
        var flexFrameContent = new StackLayout
        {
            Orientation = StackOrientation.Vertical,
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0
        };

        var clockHeader = new Label { Text = AppLocalization.Term_TimeStamp, Style = clockHeaderStyle };
        flexFrameContent.Children.Add(clockHeader);

        var timeLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            HorizontalOptions = LayoutOptions.Center,
            Spacing = 6
        };
        var clock = new Label();
        clock.SetBinding(Label.TextProperty, new Binding("CurrentTime", stringFormat: "{0:hh\\:mm}"));
        clock.Style = clockStyle;
        var clockTap = new TapGestureRecognizer();
        clockTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SetTimeCommand"));
        clock.GestureRecognizers.Add(clockTap);
        timeLayout.Children.Add(clock);

        var clearTimeButton = new ImageButton { Source = ImageSource.FromFile("reset_24px.png") };
        clearTimeButton.SetBinding(ImageButton.CommandProperty, new Binding("ClearTimeCommand"));
        clearTimeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("ClearCommandAvailable"));
        clearTimeButton.VerticalOptions = LayoutOptions.Center;
        clearTimeButton.BackgroundColor = Colors.Transparent;
        timeLayout.Children.Add(clearTimeButton);

        var setTimeButton = new ImageButton { Source = ImageSource.FromFile("flex_correct_hours_gray_24px.png") };
        setTimeButton.SetBinding(ImageButton.CommandProperty, new Binding("SetTimeCommand"));
        setTimeButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleTimeChange"));
        setTimeButton.BackgroundColor = Colors.Transparent;
        timeLayout.Children.Add(setTimeButton);
        flexFrameContent.Children.Add(timeLayout);

        var commentFrame = new Frame();
        commentFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("CommentAvailable"));
        commentFrame.Style = commentFrameStyle;
        var comment = new PlaceholderEditor { Style = commentStyle };
        comment.SetBinding(PlaceholderEditor.MinLengthProperty, new Binding("CommentMinLength"));
        comment.SetBinding(Editor.TextColorProperty, new Binding("CommentColor"));
        comment.SetBinding(Editor.TextProperty, new Binding("Comment"));
        comment.SetBinding(VisualElement.IsVisibleProperty, new Binding("CommentAvailable"));
        comment.SetValue(PlaceholderEditor.PlaceholderProperty, AppLocalization.Add_Comment_Placeholder);
        comment.SetBinding(PlaceholderEditor.PlaceholderColorProperty, new Binding("CommentPlaceholderColor"));
        commentFrame.Content = comment;
        flexFrameContent.Children.Add(commentFrame);

        var flexButtonLayout = new FlexLayout { Style = flexButtonLayoutStyle };

        var flexButtonClockIn = new Button { Text = AppLocalization.Term_Flex_In };
        flexButtonClockIn.SetBinding(Button.CommandProperty, new Binding("ClockInCommand"));
        var clockInSelected = new DataTrigger(typeof(Button)) { Binding = new Binding("SegmentButtonIndex"), Value = "0" };
        clockInSelected.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = flexButtonsStyle });
        flexButtonClockIn.Triggers.Add(clockInSelected);
        var clockInUnselected = new DataTrigger(typeof(Button)) { Binding = new Binding("SegmentButtonIndex"), Value = "1" };
        clockInUnselected.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = flexButtonWhiteStyle });
        flexButtonClockIn.Triggers.Add(clockInUnselected);
        flexButtonLayout.Children.Add(flexButtonClockIn);

        var flexButtonClockOut = new Button { Text = AppLocalization.Term_Flex_Out };
        flexButtonClockOut.SetBinding(Button.CommandProperty, new Binding("ClockOutCommand"));
        var clockOutUnselected = new DataTrigger(typeof(Button)) { Binding = new Binding("SegmentButtonIndex"), Value = "0" };
        clockOutUnselected.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = flexButtonWhiteStyle });
        flexButtonClockOut.Triggers.Add(clockOutUnselected);
        var clockOutSelected = new DataTrigger(typeof(Button)) { Binding = new Binding("SegmentButtonIndex"), Value = "1" };
        clockOutSelected.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = flexButtonsStyle });
        flexButtonClockOut.Triggers.Add(clockOutSelected);
        flexButtonLayout.Children.Add(flexButtonClockOut);

        flexFrameContent.Children.Add(flexButtonLayout);
        flexFrame.Content = flexFrameContent;
        header.Children.Add(flexFrame);
        grid.Children.Add(header);

        var flexListView = new CollectionView();
        Grid.SetRow(flexListView, 1);
        flexListView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("FlexPeriods"));
        flexListView.SelectionMode = SelectionMode.None;
        flexListView.Style = flexListViewStyle;
        flexListView.ItemTemplate = flexDataTemplateSelector;
        var emptyLabel = new Label { Text = AppLocalization.Flex_NoFlexHistory };
        emptyLabel.SetValue(VisualElement.StyleProperty, FindAppResource("LightEmptyCollectionViewLabel"));
        flexListView.EmptyView = new ContentView { Content = emptyLabel };
        grid.Children.Add(flexListView);

        Content = grid;
    }

    /// <summary>
    /// Reads only the application's resource dictionary, so every key used here must be defined at
    /// app level before the page is built.
    /// </summary>
    private static object FindAppResource(string key) => Application.Current!.Resources[key];
}
