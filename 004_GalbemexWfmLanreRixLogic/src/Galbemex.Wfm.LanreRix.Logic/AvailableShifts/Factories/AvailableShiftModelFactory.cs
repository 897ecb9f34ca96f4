/*
 * Turns versioned available-shift entities (V1, V2 and V3) into one common
 * AvailableShiftEventModelBase, so callers handle one model type whatever the API version. Each
 * CreateModels overload maps a sequence through the matching CreateModel. CreateModel copies the
 * shared fields one to one. The versions differ in only two places. V1 takes its key from ShiftId,
 * while V2 and V3 take it from ShiftKey. Only V3 carries its own Remark; V1 and V2 get an empty
 * string.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Factories;

using V1 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V1;
using V2 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V2;
using V3 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V3;

public sealed class AvailableShiftModelFactory
    : IModelFactory<V1.AvailableShiftEntity, AvailableShiftEventModelBase>,
    IModelFactory<V2.AvailableShiftEntity, AvailableShiftEventModelBase>,
    IModelFactory<V3.AvailableShiftEntity, AvailableShiftEventModelBase>
{
    /// <summary>
    /// Select is deferred. Nothing is mapped until the result is enumerated, and each enumeration
    /// builds new model objects. A null sequence throws ArgumentNullException from Select. A null
    /// element becomes a null model.
    /// </summary>
    public IEnumerable<AvailableShiftEventModelBase> CreateModels(IEnumerable<V1.AvailableShiftEntity> entities)
        => entities.Select(CreateModel);

    public IEnumerable<AvailableShiftEventModelBase> CreateModels(IEnumerable<V2.AvailableShiftEntity> entities)
        => entities.Select(CreateModel);

    public IEnumerable<AvailableShiftEventModelBase> CreateModels(IEnumerable<V3.AvailableShiftEntity> entities)
        => entities.Select(CreateModel);

    /// <summary>
    /// Returns null for a null entity instead of throwing. This is how null elements pass through
    /// CreateModels.
    /// </summary>
    public AvailableShiftEventModelBase CreateModel(V1.AvailableShiftEntity entity)
    {
        if (entity is null)
        {
            return null;
        }

        return new AvailableShiftEventModelBase(
            new UniqueKey(entity.ShiftId, "calendar#event#availableshift"),
            entity.Start.DateTime ?? entity.Start.Date ?? default,
            entity.End.DateTime ?? entity.End.Date ?? default,
            entity.ShiftCode,
            entity.Department,
            entity.YesPlease,
            entity.YesPleaseComment,
            entity.NumberHoursToBank,
            entity.PositionCategory,
            entity.WorkHours,
            entity.IsCombinationShift,
            entity.IsJourShift,
            entity.Group,
            entity.IsOverlappingWithExistingShifts,
            entity.IsOverlappingWithOwnAbsences,
            entity.ShiftCategory,
            string.Empty);
    }

    public AvailableShiftEventModelBase CreateModel(V2.AvailableShiftEntity entity)
    {
        if (entity is null)
        {
            return null;
        }

        return new AvailableShiftEventModelBase(
            new UniqueKey(entity.ShiftKey, "calendar#event#availableshift"),
            entity.Start.DateTime ?? entity.Start.Date ?? default,
            entity.End.DateTime ?? entity.End.Date ?? default,
            entity.ShiftCode,
            entity.Department,
            entity.YesPlease,
            entity.YesPleaseComment,
            entity.NumberHoursToBank,
            entity.PositionCategory,
            entity.WorkHours,
            entity.IsCombinationShift,
            entity.IsJourShift,
            entity.Group,
            entity.IsOverlappingWithExistingShifts,
            entity.IsOverlappingWithOwnAbsences,
            entity.ShiftCategory,
            string.Empty);
    }

    public AvailableShiftEventModelBase CreateModel(V3.AvailableShiftEntity entity)
    {
        if (entity is null)
        {
            return null;
        }

        return new AvailableShiftEventModelBase(
            new UniqueKey(entity.ShiftKey, "calendar#event#availableshift"),
            entity.Start.DateTime ?? entity.Start.Date ?? default,
            entity.End.DateTime ?? entity.End.Date ?? default,
            entity.ShiftCode,
            entity.Department,
            entity.YesPlease,
            entity.YesPleaseComment,
            entity.NumberHoursToBank,
            entity.PositionCategory,
            entity.WorkHours,
            entity.IsCombinationShift,
            entity.IsJourShift,
            entity.Group,
            entity.IsOverlappingWithExistingShifts,
            entity.IsOverlappingWithOwnAbsences,
            entity.ShiftCategory,
            entity.Remark);
    }
}
