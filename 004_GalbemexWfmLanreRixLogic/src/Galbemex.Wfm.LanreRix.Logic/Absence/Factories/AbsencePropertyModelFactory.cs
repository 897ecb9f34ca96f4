/*
 * Converts absence property entities into property models, turning the textual InputType into an
 * AbsencePropertyValueType value and copying the remaining fields unchanged.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories;

public sealed class AbsencePropertyModelFactory : IModelFactory<AbsencePropertyEntity, AbsencePropertyModel>
{
    public IEnumerable<AbsencePropertyModel> CreateModels(IEnumerable<AbsencePropertyEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public AbsencePropertyModel CreateModel(AbsencePropertyEntity entity)
    {
        // The parse ignores case, so "text" and "TEXT" map to the same member; a name that matches
        // no member throws ArgumentException.
        if (!Enum.TryParse<AbsencePropertyValueType>(entity.InputType, true, out var type))
            throw new ArgumentException("The input value type is unknown", nameof(entity.InputType));

        // The null-forgiving operator only silences the nullability warning; a null DefaultValue
        // is still passed through.
        return new AbsencePropertyModel(entity.Key, entity.Label, entity.Description, entity.IsRequired, entity.IsReadOnly, type, entity.DefaultValue!, entity.SortOrder, entity.Options);
    }
}
