/*
 * Converts bank entities from any of the three API versions into the common BankModel. Each public
 * CreateModels overload projects lazily with Select, so CreateModel runs only when the caller
 * enumerates the result, and runs again on each enumeration. The versions differ in where the key
 * comes from and in whether a unit type exists.
 */
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using V1_Namespace = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V1;
using V2_Namespace = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2;
using V21_Namespace = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1;

namespace Galbemex.Wfm.LanreRix.Logic.BankList.Factories;

public sealed class BankModelFactory : IModelFactory<V1_Namespace.BankEntity, BankModel>,
    IModelFactory<V2_Namespace.BankEntity, BankModel>, IModelFactory<V21_Namespace.BankEntity, BankModel>
{
    public IEnumerable<BankModel> CreateModels(IEnumerable<V1_Namespace.BankEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public IEnumerable<BankModel> CreateModels(IEnumerable<V2_Namespace.BankEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    public IEnumerable<BankModel> CreateModels(IEnumerable<V21_Namespace.BankEntity> entities)
    {
        return entities.Select(CreateModel);
    }

    /// <summary>
    /// V1 entities carry Id rather than a key, so its ToString() becomes Key. The seven-argument
    /// constructor leaves UnitType null.
    /// </summary>
    private BankModel CreateModel(V1_Namespace.BankEntity entity)
    {
        return new BankModel
        (
            entity.Id.ToString(),
            entity.Name,
            entity.Type,
            entity.Balance,
            entity.Unit,
            entity.DepartmentCode,
            entity.DepartmentName
        );
    }

    /// <summary>
    /// V2 already has a string Key; as with V1, no unit type is passed, so UnitType stays null.
    /// </summary>
    private BankModel CreateModel(V2_Namespace.BankEntity entity)
    {
        return new BankModel
        (
            entity.Key,
            entity.Name,
            entity.Type,
            entity.Balance,
            entity.Unit,
            entity.DepartmentCode,
            entity.DepartmentName
        );
    }

    /// <summary>
    /// Only V2.1 supplies UnitType, so only this mapping uses the eight-argument constructor.
    /// </summary>
    private BankModel CreateModel(V21_Namespace.BankEntity entity)
    {
        return new BankModel
        (
            entity.Key,
            entity.Name,
            entity.Type,
            entity.Balance,
            entity.Unit,
            entity.UnitType,
            entity.DepartmentCode,
            entity.DepartmentName
        );
    }
}
