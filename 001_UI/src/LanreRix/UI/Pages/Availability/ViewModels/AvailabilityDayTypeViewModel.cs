/*
 * Represents one row of the availability list. Date, day type and comment are fixed at
 * construction; only the status is a change-notifying property, which the calendar view model sets
 * after registering a new status.
 */
using LanreRix.UI.BaseClasses.ComponentModel;
using Galbemex.Wfm.LanreRix.Logic.Availability.Enums;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Availability.ViewModels;

/// <summary>
///     A day type (day, evening, night ...) of a date in the availability calendar, with the availability registered for it.
/// </summary>
public sealed class AvailabilityDayTypeViewModel : AppViewModelBase
{
    private readonly IProperty<AvailabilityStatus> _Availability;

    public AvailabilityDayTypeViewModel(DateTime date, AvailabilityDayType dayType, AvailabilityStatus availability, string comment)
    {
        Date = date;
        DayType = dayType;
        Comment = comment;
        _Availability = Property(nameof(Availability), availability);
    }

    public DateTime Date { get; }

    public AvailabilityDayType DayType { get; }

    public string Comment { get; }

    /// <summary>
    /// Known day types get fixed English labels; any other value shows its enum name.
    /// </summary>
    public string LongName => DayType switch
    {
        AvailabilityDayType.Day => "Day",
        AvailabilityDayType.Evening => "Evening",
        AvailabilityDayType.Night => "Night",
        AvailabilityDayType.Oncall => "On call",
        AvailabilityDayType.Home => "Home",
        AvailabilityDayType.Admin => "Admin",
        _ => DayType.ToString()
    };

    /// <summary>
    /// A null comment displays as an empty string.
    /// </summary>
    public string CommentDisplayText => Comment ?? string.Empty;

    public AvailabilityStatus Availability
    {
        get => _Availability.Value;
        set => _Availability.Value = value;
    }
}
