/*
 * Converts callout entities from four API entity versions into CalloutRequestEventModelBase
 * calendar events. Each public CreateModels lazily maps its sequence through the private
 * CreateModel overload for that version. Every overload follows the same steps: resolve start and
 * end, build a string-keyed details dictionary, and create the model with the
 * "calendar#event#callout" unique key type and isFullDay false. The versions differ in a few ways.
 * V1 keys the event by Id and stores "selfServiceParentShiftId", while the later versions use Key
 * and "selfServiceParentShiftKey". V2.1 adds "overtimeCodeKey", and V3 fills it from the reason
 * code. V3 also adds "shiftCategoryKey" and links the event to its parent planned shift.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1;
using CalloutEntity_V2 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2.CalloutEntity;
using CalloutEntity_V2_0_1 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1.CalloutEntity;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts.Factories;

public sealed class CalloutModelFactory : IModelFactory<CalloutEntity, CalloutRequestEventModelBase>,
    IModelFactory<CalloutEntity_V2, CalloutRequestEventModelBase>,
    IModelFactory<CalloutEntity_V2_0_1, CalloutRequestEventModelBase>,
    IModelFactory<Data.Resources.Callouts.Entities.V3.CalloutEntity, CalloutRequestEventModelBase>
{
    public IEnumerable<CalloutRequestEventModelBase> CreateModels(IEnumerable<CalloutEntity> entities)
    {
        // Select is deferred: models are built only when the result is enumerated, and enumerating
        // it twice builds new model instances each time.
        return entities.Select(CreateModel);
    }

    public IEnumerable<CalloutRequestEventModelBase> CreateModels(IEnumerable<CalloutEntity_V2> entities)
    {
        return entities.Select(CreateModel);
    }

    public IEnumerable<CalloutRequestEventModelBase> CreateModels(IEnumerable<CalloutEntity_V2_0_1> entities)
    {
        return entities.Select(CreateModel);
    }

    public IEnumerable<CalloutRequestEventModelBase> CreateModels(IEnumerable<Data.Resources.Callouts.Entities.V3.CalloutEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    /// <summary>
    /// V1 entities: the unique key and parent shift detail use the numeric-style Id members rather
    /// than Key.
    /// </summary>
    private CalloutRequestEventModelBase CreateModel(CalloutEntity entity)
    {
        // A null entity becomes a null element in the output sequence, not a skipped one, so
        // callers may meet nulls when enumerating.
        if (entity == null)
            return null;

        // Prefers the exact date-time, then a date-only value, then DateTime.MinValue. For
        // example, a Start with DateTime null and Date 2 March gives midnight of 2 March; if both
        // are null it gives MinValue.
        var start = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
        var end = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;

        // Consumers read these details by string key, so the compiler will not catch a renamed or
        // misspelled key.
        var details = new Dictionary<string, object>
        {
            { "workingHours", entity.WorkHours},
            { "parentShiftIsCombinationShift", entity.SelfServiceShift.IsCombinationShift },
            { "parentShiftDepartmentCode", entity.SelfServiceShift.Department.Code },
            { "parentShiftDepartmentShortName", entity.SelfServiceShift.Department.ShortName },
            { "parentShiftDepartmentName", entity.SelfServiceShift.Department.Name },
            { "parentShiftShiftCode", entity.SelfServiceShift.ShiftCode },
            { "selfServiceParentShiftId", entity.SelfServiceShift.Id },
            { "selfServiceStatus", entity.Status.Code },
            { "selfServiceProcessedBy", entity.Status.ProcessedBy },
            { "selfServiceLastProcessed", entity.Status.LastProcessed },
            { "selfServiceComment", entity.Comment },
            { "selfServiceProcessorComment", entity.Status.ProcessorComment }
        };

        // isFullDay is false even when start and end came from date-only values; mappings are null
        // because V1 carries no parent shift link here.
        return new CalloutRequestEventModelBase(
            uniqueKey: new UniqueKey(entity.Id, "calendar#event#callout"),
            text: entity.SelfServiceShift.ShiftCode,
            description: entity.SelfServiceDepartment.DisplayName,
            start,
            end,
            isFullDay: false,
            details,
            calendarEventMappings: null);
    }

    /// <summary>
    /// V2 entities: same mapping as V1 except the event and parent shift are identified by Key,
    /// stored under "selfServiceParentShiftKey".
    /// </summary>
    private CalloutRequestEventModelBase CreateModel(CalloutEntity_V2 entity)
    {
        if (entity == null)
            return null;

        var start = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
        var end = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;

        var details = new Dictionary<string, object>
        {
            { "workingHours", entity.WorkHours},
            { "parentShiftIsCombinationShift", entity.SelfServiceShift.IsCombinationShift },
            { "parentShiftDepartmentCode", entity.SelfServiceShift.Department.Code },
            { "parentShiftDepartmentShortName", entity.SelfServiceShift.Department.ShortName },
            { "parentShiftDepartmentName", entity.SelfServiceShift.Department.Name },
            { "parentShiftShiftCode", entity.SelfServiceShift.ShiftCode },
            { "selfServiceParentShiftKey", entity.SelfServiceShift.Key },
            { "selfServiceStatus", entity.Status.Code },
            { "selfServiceProcessedBy", entity.Status.ProcessedBy },
            { "selfServiceLastProcessed", entity.Status.LastProcessed },
            { "selfServiceComment", entity.Comment },
            { "selfServiceProcessorComment", entity.Status.ProcessorComment }
        };

        return new CalloutRequestEventModelBase(
            uniqueKey: new UniqueKey(entity.Key, "calendar#event#callout"),
            text: entity.SelfServiceShift.ShiftCode,
            description: entity.SelfServiceDepartment.DisplayName,
            start,
            end,
            isFullDay: false,
            details,
            calendarEventMappings: null);
    }

    /// <summary>
    /// V2.1 entities: like V2, plus the entity's OvertimeCodeKey stored under "overtimeCodeKey".
    /// </summary>
    private CalloutRequestEventModelBase CreateModel(CalloutEntity_V2_0_1 entity)
    {
        if (entity == null)
            return null;

        var start = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
        var end = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;

        var details = new Dictionary<string, object>
        {
            { "workingHours", entity.WorkHours},
            { "parentShiftIsCombinationShift", entity.SelfServiceShift.IsCombinationShift },
            { "parentShiftDepartmentCode", entity.SelfServiceShift.Department.Code },
            { "parentShiftDepartmentShortName", entity.SelfServiceShift.Department.ShortName },
            { "parentShiftDepartmentName", entity.SelfServiceShift.Department.Name },
            { "parentShiftShiftCode", entity.SelfServiceShift.ShiftCode },
            { "overtimeCodeKey", entity.OvertimeCodeKey },
            { "selfServiceParentShiftKey", entity.SelfServiceShift.Key },
            { "selfServiceStatus", entity.Status.Code },
            { "selfServiceProcessedBy", entity.Status.ProcessedBy },
            { "selfServiceLastProcessed", entity.Status.LastProcessed },
            { "selfServiceComment", entity.Comment },
            { "selfServiceProcessorComment", entity.Status.ProcessorComment }
        };

        return new CalloutRequestEventModelBase(
            uniqueKey: new UniqueKey(entity.Key, "calendar#event#callout"),
            text: entity.SelfServiceShift.ShiftCode,
            description: entity.SelfServiceDepartment.DisplayName,
            start,
            end,
            isFullDay: false,
            details,
            calendarEventMappings: null);
    }

    /// <summary>
    /// V3 entities: "overtimeCodeKey" is read from ReasonCode.Key, and "shiftCategoryKey" holds the
    /// shift category key or null when the entity has no shift category.
    /// </summary>
    private CalloutRequestEventModelBase CreateModel(Data.Resources.Callouts.Entities.V3.CalloutEntity entity)
    {
        if (entity == null)
            return null;

        var start = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
        var end = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;

        var details = new Dictionary<string, object>
        {
            { "workingHours", entity.WorkHours},
            { "parentShiftIsCombinationShift", entity.SelfServiceShift.IsCombinationShift },
            { "parentShiftDepartmentCode", entity.SelfServiceShift.Department.Code },
            { "parentShiftDepartmentShortName", entity.SelfServiceShift.Department.ShortName },
            { "parentShiftDepartmentName", entity.SelfServiceShift.Department.Name },
            { "parentShiftShiftCode", entity.SelfServiceShift.ShiftCode },
            { "overtimeCodeKey", entity.ReasonCode.Key },
            { "selfServiceParentShiftKey", entity.SelfServiceShift.Key },
            { "selfServiceStatus", entity.Status.Code },
            { "selfServiceProcessedBy", entity.Status.ProcessedBy },
            { "selfServiceLastProcessed", entity.Status.LastProcessed },
            { "selfServiceComment", entity.Comment },
            { "selfServiceProcessorComment", entity.Status.ProcessorComment },
            { "shiftCategoryKey", entity.ShiftCategory?.Key}
        };

        // Links the callout to its parent shift event: a unique key made from the parent shift key
        // with the PlannedShifts event type name as its type, letting the callout be matched to
        // the planned shift it belongs to.
        var calendarEventMappings = new List<UniqueKey>
        {
            new UniqueKey(entity.SelfServiceShift.Key, CalendarEventTypes.PlannedShifts.ToString())
        };

        return new CalloutRequestEventModelBase(
            uniqueKey: new UniqueKey(entity.Key, "calendar#event#callout"),
            text: entity.SelfServiceShift.ShiftCode,
            description: entity.SelfServiceDepartment.DisplayName,
            start,
            end,
            isFullDay: false,
            details,
            calendarEventMappings: calendarEventMappings);
    }
}
