/*
 * Converts child entities into child models, copying birthdate, first, middle and last names and
 * the key. CreateModel is public, so a single entity can be converted directly; CreateModels
 * applies it lazily to each element.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Factories;

internal sealed class ChildModelFactory : IModelFactory<ChildEntity, ChildModel>
{
    public IEnumerable<ChildModel> CreateModels(IEnumerable<ChildEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public ChildModel CreateModel(ChildEntity entity)
    {
        if (entity == null)
            throw new ArgumentNullException(nameof(entity));

        return new ChildModel(
                entity.Birthdate,
                entity.Firstname,
                entity.Middlename,
                entity.Lastname,
                entity.Key
            );
    }
}
