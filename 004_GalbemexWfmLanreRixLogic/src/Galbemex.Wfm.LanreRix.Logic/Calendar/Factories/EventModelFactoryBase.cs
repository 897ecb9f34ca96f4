/*
 * Converts calendar event entities into typed event models, keyed by UniqueKey. CreateModels
 * groups the entities with the caller's key function and builds a lookup of shift entities by
 * start date. It then calls CreateModel once per key. CreateModel chooses a model type from the
 * entity's Kind string, and any kind it does not recognise becomes a PlannedEventModel. Each
 * result is stored in a shared dictionary, so a key that was already built is returned rather than
 * rebuilt. Whole-day absences that fall on a date with a shift are flagged for the absence model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

public abstract class EventModelFactoryBase<TEntity>
    where TEntity : EventEntityBase
{
    #region Private Fields

    /// <summary>
    /// Only absence and absence-request models receive this parser.
    /// </summary>
    private readonly IAbsenceGroupTypeParser _AbsenceGroupTypeParser;

    #endregion

    #region Constructors

    protected EventModelFactoryBase(IAbsenceGroupTypeParser absenceGroupTypeParser)
    {
        _AbsenceGroupTypeParser = absenceGroupTypeParser ?? throw new ArgumentNullException(nameof(absenceGroupTypeParser));
    }

    #endregion

    #region Public Methods

    public IEnumerable<EventModelBase> CreateModels(IEnumerable<TEntity> entities, Func<TEntity, UniqueKey?> keyFunc, Func<TEntity, UniqueKey?> parentKeyFunc)
    {
        if (entities == null)
        {
            throw new ArgumentNullException(nameof(entities));
        }

        if (keyFunc == null)
        {
            throw new ArgumentNullException(nameof(keyFunc));
        }

        if (parentKeyFunc == null)
        {
            throw new ArgumentNullException(nameof(parentKeyFunc));
        }

        // Materialised once, so the input is enumerated a single time for both the grouping and
        // the shift lookup below.
        var lEntities = entities.ToList();
        var lModels = new Dictionary<UniqueKey, EventModelBase>();
        // Entities sharing a key end up in one entry; for example, three entities keyed A and one
        // keyed B give two entries, with three and one entities. If keyFunc returns null,
        // ToDictionary rejects that key with ArgumentNullException.
        var lEntitiesByUniqueKey = lEntities.GroupBy(keyFunc).ToDictionary(p => p.Key, p => p.ToList())!;

        // Create a lookup of all the shift entities on a certain date.
        // This is needed to determine if an absence has shifts on the same date (for servicing).
        var lShiftsByDate = lEntities.Where(p => p.Kind.Equals("calendar#event#shift")).ToLookup(GetEntityStartDate);

        // Loop over the entities and convert to models.
        foreach (var (elementKey, elementValues) in lEntitiesByUniqueKey)
        {
            var lUniqueKey = elementKey;

            if (!lModels.ContainsKey(lUniqueKey))
            {
                // Only the first entity of a group supplies kind, title, location and times; the
                // rest contribute only their parent keys.
                var lEntity = elementValues.First();
                // Indexing an ILookup with a date that has no shifts yields an empty sequence, so
                // the absence check then sees no shifts.
                lModels[lUniqueKey] = CreateModel(lEntity, keyFunc, parentKeyFunc, lModels, lEntitiesByUniqueKey, lShiftsByDate[GetEntityStartDate(lEntity)]);
            }
        }

        // Holds exactly one model per distinct key.
        return lModels.Values;
    }

    #endregion

    #region Private Methods

    private DateTime GetEntityStartDate(TEntity entity)
    {
        // Uses the timed start if present, then the all-day date, then DateTime.MinValue. The time
        // is dropped, so starts at 08:30 and 17:00 on the same day share one lookup key.
        return (entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue).Date;
    }

    #endregion

    #region Protected Methods

    protected EventModelBase CreateModel(TEntity entity, Func<TEntity, UniqueKey?> keyFunc, Func<TEntity, UniqueKey?> parentKeyFunc, Dictionary<UniqueKey, EventModelBase> models, Dictionary<UniqueKey, List<TEntity>> entities, IEnumerable<TEntity> shiftsOnDate)
    {
        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        if (keyFunc == null)
        {
            throw new ArgumentNullException(nameof(keyFunc));
        }

        if (models == null)
        {
            throw new ArgumentNullException(nameof(models));
        }

        // A model cannot be stored without a key, so a null key is treated as an error.
        var lKey = keyFunc(entity) ?? throw new InvalidOperationException();

        // Reuses a model already built under this key instead of creating a second one.
        if (models.TryGetValue(lKey, out var lModel))
        {
            return lModel;
        }

        var lEntityKey = lKey;
        var lEntityKind = entity.Kind;
        var lEntityTitle = entity.Title;
        var lEntityLocation = entity.Location;
        var lEntityStart = entity.Start.DateTime ?? entity.Start.Date ?? DateTime.MinValue;
        var lEntityEnd = entity.End.DateTime ?? entity.End.Date ?? DateTime.MinValue;
        // The event counts as whole-day if either end lacks a time; for example, a timed start
        // with a date-only end is still whole-day.
        var lIsWholeDay = entity.Start.DateTime == null || entity.End.DateTime == null;

        // If we have an absence and shifts on the same date then we need to know since absences on shift dates may be 'service'.
        var lOnShiftDate = false;

        // Only whole-day absences get the flag; a timed absence on a shift date stays false.
        if (lIsWholeDay && lEntityKind.Equals("calendar#event#absence") && shiftsOnDate.Any())
        {
            lOnShiftDate = true;
        }
            
        // Resolved before the kind checks because every model type below is given the parent keys.
        var lParentKeys = GetParentKeys(entity, entities, keyFunc, parentKeyFunc);

        // Shift.
        if (lEntityKind.Equals("calendar#event#shift"))
        {
            // Each branch stores the new model in the shared dictionary and returns it in the same
            // expression, so later lookups of this key reuse it.
            return models[lKey] = new PlannedShiftEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }

        // Holidays.
        if (lEntityKind.Equals("calendar#event#holiday"))
        {
            return models[lKey] = new HolidayEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }

        // Absence.
        if (lEntityKind.Equals("calendar#event#absence"))
        {
            return models[lKey] = new PlannedAbsenceEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, lOnShiftDate, _AbsenceGroupTypeParser, entity.ExtendedProperties, lParentKeys);
        }

        // Absencerequest.
        if (lEntityKind.Equals("calendar#event#absencerequest"))
        {
            return models[lKey] = new AbsenceRequestEventModel(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, _AbsenceGroupTypeParser, entity.ExtendedProperties, lParentKeys);
        }

        // Subshift.
        if (lEntityKind.Equals("calendar#event#subshift"))
        {
            // Subshift models are the only kind built without the entity's extended properties.
            return models[lKey] = new SubShiftEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, lParentKeys);
        }
            
        // Task.
        if (lEntityKind.Equals("calendar#event#task"))
        {
            return models[lKey] = new TaskAssignmentEventModel(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }

        // Callouts.
        if (lEntityKind.Equals("calendar#event#callout"))
        {
            return models[lKey] = new PlannedCalloutEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }
        
        // Callout request.
        if (lEntityKind.Equals("calendar#event#calloutrequest"))
        {
            return models[lKey] = new CalloutRequestEventModelBase(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }

        // Extra request.
        if (lEntityKind.Equals(Data.Resources.Calendar.Constants.CalendarEventKind._ExtraRequest))
        {
            return models[lKey] = new ExtraRequestEventModel(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
        }

        // Default.
        return models[lKey] = new PlannedEventModel(lEntityKey, lEntityTitle, lEntityLocation, lEntityStart, lEntityEnd, lIsWholeDay, entity.ExtendedProperties, lParentKeys);
    }

    protected IEnumerable<UniqueKey> GetParentKeys(TEntity entity, Dictionary<UniqueKey, List<TEntity>> entitiesByUniqueKey, Func<TEntity, UniqueKey?> keyFunc, Func<TEntity, UniqueKey?> parentKeyFunc)
    {
        // Looks the group up again through keyFunc, so the entity's key must be present in the
        // given dictionary or KeyNotFoundException is thrown.
        var lEntities = entitiesByUniqueKey[keyFunc(entity)!];
        // Gathers parent keys from every entity in the group and skips nulls, keeping any
        // duplicates. The result is a deferred LINQ query over the group list.
        var lParentKeys = lEntities.Select(parentKeyFunc).Where(p => p != null);

        return lParentKeys!;
    }

    #endregion
}
