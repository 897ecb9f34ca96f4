/*
 * A MAUI content view that holds a start date, an end date and two optional times as bindable
 * properties, edited by tapping four content views named in its XAML. Each tap opens an AppDialogs
 * date or time prompt seeded with the current value, and the prompt's callback writes the chosen
 * value back to the property. IsEditable decides whether tap recognizers are attached. The
 * constructor attaches them for the default, and later changes to IsEditable clear or re-add them.
 */
using LanreRix.Resources;
using LanreRix.UI;
using LanreRix.UI.Windows;

namespace LanreRix.UI.Views;

/// <summary>
/// A reusable MAUI view that combines date and time pickers into a single control.
/// Allows selection of both date and time ranges.
/// </summary>
public partial class AppDateTimePeriodPicker : ContentView
{
    /// <summary>
    /// DateTime.Now is read once, when the static field is initialized, so every instance that
    /// never sets StartDate shares that same moment rather than its own creation time.
    /// </summary>
    public static readonly BindableProperty StartDateProperty =
        BindableProperty.Create(nameof(StartDate), typeof(DateTime), typeof(AppDateTimePeriodPicker), DateTime.Now);

    public static readonly BindableProperty EndDateProperty =
        BindableProperty.Create(nameof(EndDate), typeof(DateTime), typeof(AppDateTimePeriodPicker), DateTime.Now);

    /// <summary>
    /// No default is given, so FromTime and ToTime start as null and the time prompt is opened with
    /// null.
    /// </summary>
    public static readonly BindableProperty FromTimeProperty =
        BindableProperty.Create(nameof(FromTime), typeof(TimeSpan?), typeof(AppDateTimePeriodPicker));

    public static readonly BindableProperty ToTimeProperty =
        BindableProperty.Create(nameof(ToTime), typeof(TimeSpan?), typeof(AppDateTimePeriodPicker));

    /// <summary>
    /// The propertyChanged callback runs only when the value actually changes, so it never runs for
    /// the default of true.
    /// </summary>
    public static readonly BindableProperty IsEditableProperty =
        BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(AppDateTimePeriodPicker), true, propertyChanged: OnIsEditablePropertyChanged);

    public DateTime StartDate
    {
        get => (DateTime)GetValue(StartDateProperty);
        set => SetValue(StartDateProperty, value);
    }

    public DateTime EndDate
    {
        get => (DateTime)GetValue(EndDateProperty);
        set => SetValue(EndDateProperty, value);
    }

    public TimeSpan? FromTime
    {
        get => (TimeSpan?)GetValue(FromTimeProperty);
        set => SetValue(FromTimeProperty, value);
    }

    public TimeSpan? ToTime
    {
        get => (TimeSpan?)GetValue(ToTimeProperty);
        set => SetValue(ToTimeProperty, value);
    }

    public bool IsEditable
    {
        get => (bool)GetValue(IsEditableProperty);
        set => SetValue(IsEditableProperty, value);
    }

    private void SetFromTimeCommandAction()
    {
        // Returns without opening a prompt when the view is read-only.
        if (!IsEditable) return;

        AppDialogs.TimePrompt(FromTime, selectedTime =>
        {
            FromTime = selectedTime;
        });
    }

    private void SetToTimeCommandAction()
    {
        if (!IsEditable) return;

        AppDialogs.TimePrompt(ToTime, selectedTime =>
        {
            ToTime = selectedTime;
        });
    }

    private void SetStartDateCommandAction()
    {
        if (!IsEditable) return;

        AppDialogs.DatePrompt(StartDate, selectedDate =>
        {
            StartDate = selectedDate;
        });
    }

    private void SetEndDateCommandAction()
    {
        if (!IsEditable) return;

        AppDialogs.DatePrompt(EndDate, selectedDate =>
        {
            EndDate = selectedDate;
        });
    }

    /// <summary>
    /// Recognizers are added without clearing first. This relies on the callback firing only on a
    /// real change, which alternates add and clear and so never stacks duplicates.
    /// </summary>
    private static void OnIsEditablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is AppDateTimePeriodPicker picker)
        {
            if (picker.IsEditable)
                picker.InitializeGestures();

            if (!picker.IsEditable)
                picker.ClearGestures();
        }
    }

    private void ClearGestures()
    {
        // This removes every recognizer on these views, including any attached elsewhere, not only
        // the ones added here.
        FromTimeContentView.GestureRecognizers.Clear();
        ToTimeContentView.GestureRecognizers.Clear();
        FromDateContentView.GestureRecognizers.Clear();
        EndDateContentView.GestureRecognizers.Clear();
    }

    private void InitializeGestures()
    {
        InitializeTimeGestures();
        InitializeDateGestures();
    }

    /// <summary>
    /// Each call attaches new recognizers, so calling it twice would make one tap open two prompts.
    /// </summary>
    private void InitializeTimeGestures()
    {
        var toTimeTapGesture = new TapGestureRecognizer();
        toTimeTapGesture.Tapped += (s, e) => SetToTimeCommandAction();
        ToTimeContentView.GestureRecognizers.Add(toTimeTapGesture);

        var fromTimeTapGesture = new TapGestureRecognizer();
        fromTimeTapGesture.Tapped += (s, e) => SetFromTimeCommandAction();
        FromTimeContentView.GestureRecognizers.Add(fromTimeTapGesture);
    }

    private void InitializeDateGestures()
    {
        var fromDateTapGesture = new TapGestureRecognizer();
        fromDateTapGesture.Tapped += (s, e) => SetStartDateCommandAction();
        FromDateContentView.GestureRecognizers.Add(fromDateTapGesture);

        var toDateTapGesture = new TapGestureRecognizer();
        toDateTapGesture.Tapped += (s, e) => SetEndDateCommandAction();
        EndDateContentView.GestureRecognizers.Add(toDateTapGesture);
    }

    public AppDateTimePeriodPicker()
    {
        // This must come first, because it creates the named content views that the gestures
        // attach to.
        InitializeComponent();

        // This covers the default of true, for which the change callback never fires. A later
        // switch to false is handled by that callback.
        if (this.IsEditable)
        {
            InitializeGestures();
        }
    }
}
