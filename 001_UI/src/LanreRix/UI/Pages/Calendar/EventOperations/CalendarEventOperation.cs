using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;

namespace LanreRix.UI.Pages.Calendar.EventOperations;

/// <summary>
///     A change that a page made to the calendar's events (a request created, edited or deleted), which the calendar
///     applies to the events it shows.
/// </summary>
public sealed class CalendarEventOperation
{
    public enum OperationType
    {
        Add,
        Update,
        Delete
    }

    private CalendarEventOperation(OperationType operation, UniqueKey key, EventModelBase? eventModel)
    {
        Operation = operation;
        Key = key ?? throw new ArgumentNullException(nameof(key));
        EventModel = eventModel;
    }

    public OperationType Operation { get; }

    public UniqueKey Key { get; }

    public EventModelBase? EventModel { get; }

    public static CalendarEventOperation Add(EventModelBase eventModel) =>
        new(OperationType.Add, eventModel?.Key!, eventModel ?? throw new ArgumentNullException(nameof(eventModel)));

    public static CalendarEventOperation Update(EventModelBase eventModel) =>
        new(OperationType.Update, eventModel?.Key!, eventModel ?? throw new ArgumentNullException(nameof(eventModel)));

    public static CalendarEventOperation Delete(UniqueKey key) => new(OperationType.Delete, key, null);
}
