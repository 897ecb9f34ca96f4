/*
 * Wraps a planned shift event for display beside availability, formatting title, 24-hour start and
 * end times and location into one line.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Availability.Models;

public sealed class AvailabilityShiftModel
{
    private readonly PlannedShiftEventModelBase _EventModelBase;

    public AvailabilityShiftModel(PlannedShiftEventModelBase eventModelBase)
    {
        _EventModelBase = eventModelBase ?? throw new ArgumentNullException(nameof(eventModelBase));
    }

    public string ShiftDisplayText => $"{_EventModelBase.Title} ({_EventModelBase.Start:HH:mm} - {_EventModelBase.End:HH:mm}) {_EventModelBase.Location}";

    /// <summary>
    /// Dated by the start, so a shift running past midnight belongs to its first day.
    /// </summary>
    public DateTime Date => _EventModelBase.Start.Date;
}
