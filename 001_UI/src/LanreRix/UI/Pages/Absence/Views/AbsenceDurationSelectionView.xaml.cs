/*
 * Exposes the inputs for an absence's duration as bindable properties, so a parent page can bind
 * them. These inputs are a several-days flag, a list of shifts with the selected one, and from/to
 * dates and times. The constructor builds two commands and stores them in bindable properties.
 * Each command opens a date prompt seeded with the current FromDate or ToDate. The picked date is
 * written back through the property setter, so the TwoWay binding carries it to the bound source.
 * The shift list and time-selection visibility bind OneWay by default, flowing from the source
 * into the view.
 */
using LanreRix.Resources;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Windows;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Collections;
using System.Windows.Input;

namespace LanreRix.UI.Pages.Absence.Views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AbsenceDurationSelectionView : ContentView
{
    public AbsenceDurationSelectionView()
    {
        InitializeComponent();

        // The command wrappers have only getters, so the commands are assigned directly to their
        // bindable properties after InitializeComponent; a binding later applied to these
        // properties could replace them.
        SetValue(FromDateCommandProperty, new Command(SetFromDateCommandAction));
        SetValue(ToDateCommandProperty, new Command(SetToDateCommandAction));
    }

    #region Bindable Properties
    /// <summary>
    /// TwoWay is the default mode here, so a change made through this view reaches the bound source
    /// even when the binding names no mode.
    /// </summary>
    public static readonly BindableProperty IsSeveralDaysProperty =
        BindableProperty.Create(
            nameof(IsSeveralDays),
            typeof(bool),
            typeof(AbsenceDurationSelectionView),
            default(bool),
            BindingMode.TwoWay);
    public static readonly BindableProperty IsTimeSelectionVisibleProperty =
        BindableProperty.Create(
            nameof(IsTimeSelectionVisible),
            typeof(bool),
            typeof(AbsenceDurationSelectionView),
            default(bool),
            BindingMode.OneWay);

    /// <summary>
    /// Typed as a non-generic IList, so any list can be bound; SelectedShift, by contrast, only
    /// accepts AbsenceRequestShiftSelectionViewModelBase values.
    /// </summary>
    public static readonly BindableProperty ShiftsProperty =
        BindableProperty.Create(
            nameof(Shifts),
            typeof(IList),
            typeof(AbsenceDurationSelectionView),
            default(IList),
            BindingMode.OneWay);
    public static readonly BindableProperty SelectedShiftProperty =
        BindableProperty.Create(
            nameof(SelectedShift),
            typeof(AbsenceRequestShiftSelectionViewModelBase),
            typeof(AbsenceDurationSelectionView),
            default(AbsenceRequestShiftSelectionViewModelBase),
            BindingMode.TwoWay);
    /// <summary>
    /// DateTime.Today is read once, when the static field is initialized, so an unbound view shows
    /// that day rather than the day the view was constructed.
    /// </summary>
    public static readonly BindableProperty FromDateProperty =
        BindableProperty.Create(
            nameof(FromDate),
            typeof(DateTime),
            typeof(AbsenceDurationSelectionView),
            DateTime.Today,
            BindingMode.TwoWay);
    public static readonly BindableProperty ToDateProperty =
        BindableProperty.Create(
            nameof(ToDate),
            typeof(DateTime),
            typeof(AbsenceDurationSelectionView),
            DateTime.Today,
            BindingMode.TwoWay);
    /// <summary>
    /// The default TimeSpan is zero, which reads as 00:00 until a value is bound or set.
    /// </summary>
    public static readonly BindableProperty FromTimeProperty =
        BindableProperty.Create(
            nameof(FromTime),
            typeof(TimeSpan),
            typeof(AbsenceDurationSelectionView),
            default(TimeSpan),
            BindingMode.TwoWay);
    public static readonly BindableProperty ToTimeProperty =
        BindableProperty.Create(
            nameof(ToTime),
            typeof(TimeSpan),
            typeof(AbsenceDurationSelectionView),
            default(TimeSpan),
            BindingMode.TwoWay);
    /// <summary>
    /// Default value is null; the constructor fills it with a Command that runs
    /// SetFromDateCommandAction.
    /// </summary>
    public static readonly BindableProperty FromDateCommandProperty =
        BindableProperty.Create(
            nameof(FromDateCommand),
            typeof(ICommand),
            typeof(AbsenceDurationSelectionView),
            default(ICommand),
            BindingMode.OneWay);
    public static readonly BindableProperty ToDateCommandProperty =
        BindableProperty.Create(
            nameof(ToDateCommand),
            typeof(ICommand),
            typeof(AbsenceDurationSelectionView),
            default(ICommand),
            BindingMode.OneWay);
    #endregion

    #region Public Properties
    public bool IsSeveralDays
    {
        get
        {
            return (bool)GetValue(IsSeveralDaysProperty);
        }
        set
        {
            SetValue(IsSeveralDaysProperty, value);
        }
    }
    public bool IsTimeSelectionVisible
    {
        get
        {
            return (bool)GetValue(IsTimeSelectionVisibleProperty);
        }
        set
        {
            SetValue(IsTimeSelectionVisibleProperty, value);
        }
    }
    public IList Shifts
    {
        get
        {
            return (IList)GetValue(ShiftsProperty);
        }
        set
        {
            SetValue(ShiftsProperty, value);
        }
    }
    public AbsenceRequestShiftSelectionViewModelBase SelectedShift
    {
        get
        {
            return (AbsenceRequestShiftSelectionViewModelBase)GetValue(SelectedShiftProperty);
        }
        set
        {
            SetValue(SelectedShiftProperty, value);
        }
    }
    public DateTime FromDate
    {
        get
        {
            return (DateTime)GetValue(FromDateProperty);
        }
        set
        {
            SetValue(FromDateProperty, value);
        }
    }
    public DateTime ToDate
    {
        get
        {
            return (DateTime)GetValue(ToDateProperty);
        }
        set
        {
            SetValue(ToDateProperty, value);
        }
    }
    public TimeSpan FromTime
    {
        get
        {
            return (TimeSpan)GetValue(FromTimeProperty);
        }
        set
        {
            SetValue(FromTimeProperty, value);
        }
    }
    public TimeSpan ToTime
    {
        get
        {
            return (TimeSpan)GetValue(ToTimeProperty);
        }
        set
        {
            SetValue(ToTimeProperty, value);
        }
    }
    public ICommand FromDateCommand
    {
        get
        {
            return (ICommand)GetValue(FromDateCommandProperty);
        }
    }
    public ICommand ToDateCommand
    {
        get
        {
            return (ICommand)GetValue(ToDateCommandProperty);
        }
    }
    #endregion

    #region Action Methods
    /// <summary>
    /// The prompt starts on the current FromDate; the callback assigns through the FromDate setter,
    /// so property-changed notification and the TwoWay binding both fire. If no date is picked, the
    /// callback is not passed a date here, and FromDate keeps its value.
    /// </summary>
    private void SetFromDateCommandAction()
    {
        AppDialogs.DatePrompt(
            startDate: FromDate,
            datePickedAction: selectedDate =>
            {
                FromDate = selectedDate;
            });
    }
    /// <summary>
    /// Mirrors SetFromDateCommandAction for ToDate: the prompt is seeded with ToDate, and the
    /// chosen date replaces it through the setter, which pushes it back to the bound source.
    /// </summary>
    private void SetToDateCommandAction()
    {
        AppDialogs.DatePrompt(
            startDate: ToDate,
            datePickedAction: selectedDate =>
            {
                ToDate = selectedDate;
            });
    }
    #endregion
}
