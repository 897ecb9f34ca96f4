/*
 * Makes an availability display tappable. The tap's command binds to AvailabilityCommand on the
 * nearest AvailabilityCalendarView above this view. The tap's parameter binds to the view's own
 * binding context.
 */
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;

namespace LanreRix.UI.Pages.Availability.Views;

/// <summary>
///     Shows the availability of a day type; a tap runs the calendar view's availability command for the day type.
/// </summary>
public sealed class AvailabilitySelector : ContentView
{
    /// <summary>
    /// Two-way, defaulting to Undecided. Nothing in this view writes it, so it changes only when
    /// the bound status changes.
    /// </summary>
    public static readonly BindableProperty AvailabilityProperty = BindableProperty.Create(
        nameof(Availability), typeof(AvailabilityStatus), typeof(AvailabilitySelector), AvailabilityStatus.Undecided, BindingMode.TwoWay);

    public AvailabilitySelector()
    {
        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(
            TapGestureRecognizer.CommandProperty,
            new Binding(
                nameof(AvailabilityCalendarView.AvailabilityCommand),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(AvailabilityCalendarView))));
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        GestureRecognizers.Add(tapGestureRecognizer);
    }

    public AvailabilityStatus Availability
    {
        get => (AvailabilityStatus)GetValue(AvailabilityProperty);
        set => SetValue(AvailabilityProperty, value);
    }
}
