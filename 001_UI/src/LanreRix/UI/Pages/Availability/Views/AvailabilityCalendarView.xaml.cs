/*
 * A MAUI content view that takes its calendar days, two commands and a date range as bindable
 * properties, and gives its DayTypesView items view a row template. Each CLR property below only
 * reads or writes its BindableProperty, so XAML bindings and code share one stored value.
 */
using System.Collections;
using System.Windows.Input;
using LanreRix.UI.Pages.Availability.ViewModels;

using Microsoft.Maui.Controls.Xaml;
namespace LanreRix.UI.Pages.Availability.Views;

[XamlFilePath("UI\\Pages\\Availability\\Views\\AvailabilityCalendarView.xaml")]
public sealed partial class AvailabilityCalendarView : ContentView
{
    /// <summary>
    /// Typed as non-generic IEnumerable so any collection can be bound; with no default it stays
    /// null until set.
    /// </summary>
    public static readonly BindableProperty CalendarDaysProperty = BindableProperty.Create(
        nameof(CalendarDays), typeof(IEnumerable), typeof(AvailabilityCalendarView));

    /// <summary>
    /// Neither command has a default value, so both are null until bound.
    /// </summary>
    public static readonly BindableProperty AvailabilityCommandProperty = BindableProperty.Create(
        nameof(AvailabilityCommand), typeof(ICommand), typeof(AvailabilityCalendarView));

    public static readonly BindableProperty NavigateToDetailsCommandProperty = BindableProperty.Create(
        nameof(NavigateToDetailsCommand), typeof(ICommand), typeof(AvailabilityCalendarView));

    /// <summary>
    /// DateTime.Today is read once, when the static fields initialize, not per instance. TwoWay
    /// lets changes made in the view flow back to the bound source.
    /// </summary>
    public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
        nameof(SelectedDate), typeof(DateTime), typeof(AvailabilityCalendarView), DateTime.Today, BindingMode.TwoWay);

    /// <summary>
    /// With the MinValue and MaxValue defaults, an unbound range is open at both ends.
    /// </summary>
    public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(
        nameof(MinimumDate), typeof(DateTime), typeof(AvailabilityCalendarView), DateTime.MinValue, BindingMode.TwoWay);

    public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(
        nameof(MaximumDate), typeof(DateTime), typeof(AvailabilityCalendarView), DateTime.MaxValue, BindingMode.TwoWay);

    public AvailabilityCalendarView()
    {
        InitializeComponent();
        // This must follow InitializeComponent, which assigns DayTypesView. The factory builds a
        // new AvailabilityRowTemplate each time the template's content is created.
        DayTypesView.ItemTemplate = new DataTemplate(() => new AvailabilityRowTemplate().LoadDataTemplate());
    }

    public IEnumerable CalendarDays
    {
        get => (IEnumerable)GetValue(CalendarDaysProperty);
        set => SetValue(CalendarDaysProperty, value);
    }

    public ICommand AvailabilityCommand
    {
        get => (ICommand)GetValue(AvailabilityCommandProperty);
        set => SetValue(AvailabilityCommandProperty, value);
    }

    public ICommand NavigateToDetailsCommand
    {
        get => (ICommand)GetValue(NavigateToDetailsCommandProperty);
        set => SetValue(NavigateToDetailsCommandProperty, value);
    }

    public DateTime SelectedDate
    {
        get => (DateTime)GetValue(SelectedDateProperty);
        set => SetValue(SelectedDateProperty, value);
    }

    public DateTime MinimumDate
    {
        get => (DateTime)GetValue(MinimumDateProperty);
        set => SetValue(MinimumDateProperty, value);
    }

    public DateTime MaximumDate
    {
        get => (DateTime)GetValue(MaximumDateProperty);
        set => SetValue(MaximumDateProperty, value);
    }
}
