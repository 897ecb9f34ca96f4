/*
 * Converts child requirement entities into requirement models by parsing the textual Type into an
 * AbsenceChildRequirement value and copying the optional minimum and maximum ages.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories;

public sealed class ChildRequirementModelFactory : IModelFactory<ChildRequirementEntity, ChildRequirementModel>
{
    public IEnumerable<ChildRequirementModel> CreateModels(IEnumerable<ChildRequirementEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public ChildRequirementModel CreateModel(ChildRequirementEntity entity)
    {
        if (entity == null)
            throw new ArgumentNullException(nameof(entity));

        // The parse ignores case; a name that matches no member throws ArgumentException naming
        // Type.
        if (!Enum.TryParse<AbsenceChildRequirement>(entity.Type, true, out var type))
            throw new ArgumentException("The child requirement type is unknown", nameof(entity.Type));

        // Both ages pass through unchanged, including null when the entity sets no bound.
        return new ChildRequirementModel(type, entity.MinimumAge, entity.MaximumAge);
    }
}
