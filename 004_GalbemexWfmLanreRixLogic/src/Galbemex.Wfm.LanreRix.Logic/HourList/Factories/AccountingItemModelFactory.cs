/*
 * Converts hour-list entities from the data layer into logic-layer models, walking each accounting
 * item down to its comments, details, signatures and dimensions. Null strings from the entities
 * become string.Empty before they reach model constructors, several of which throw
 * ArgumentNullException on null. Every sequence here is deferred: Select and the yield-based
 * helpers only run when a caller enumerates them, and each enumeration builds new model instances
 * from the entity collections as they stand at that time.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.HourList.Factories
{
    public sealed class AccountingItemModelFactory : IModelFactory<AccountingItemEntity, AccountingItemModel>
    {
        public IEnumerable<AccountingItemModel> CreateModels(IEnumerable<AccountingItemEntity> entities)
        {
            // Lazy: nothing is mapped until the result is enumerated, and each enumeration maps
            // every entity again.
            return entities.Select(CreateModel);
        }

        private AccountingItemModel CreateModel(AccountingItemEntity entity)
        {
            // Reason, Status and Department are dereferenced directly, so each must be non-null on
            // the entity; only their string members are defaulted. Department.ShortName is passed
            // through without a default.
            return new AccountingItemModel(entity.Key,
                entity.Start,
                entity.End,
                entity.ShiftCode ?? string.Empty,
                new ReasonCodeModel(
                    code: entity.Reason.Code ?? string.Empty,
                    name: entity.Reason.Name ?? string.Empty),
                new StatusCodeModel(
                    code: entity.Status.Code ?? string.Empty,
                    name: entity.Status.Name ?? string.Empty),
                new DepartmentModel(
                    code: entity.Department.Code ?? string.Empty,
                    name: entity.Department.Name ?? string.Empty,
                    shortName: entity.Department.ShortName),
                CreateCommentModels(entity.Comments),
                entity.EmployeeSignature ?? string.Empty,
                entity.AllowSigning,
                entity.IsFullySignedByEmployee,
                CreateDetailModels(entity.Details));
        }
        /// <summary>
        /// Iterator method: the entities collection is walked when the returned sequence is
        /// enumerated, not when CreateModel runs.
        /// </summary>
        private IEnumerable<CommentModel> CreateCommentModels(IEnumerable<CommentEntity> entities)
        {
            foreach (var entity in entities)
            {
                yield return new CommentModel(
                    code: entity.Code ?? string.Empty,
                    comment: entity.Comment ?? string.Empty);
            }
        }

        private IEnumerable<AccountingItemDetailModel> CreateDetailModels(IEnumerable<AccountingItemDetailEntity> entities)
        {
            foreach (var entity in entities)
            {
                // Signatures and dimensions are nested lazy sequences too, so they are rebuilt
                // each time a detail's collections are enumerated.
                yield return new AccountingItemDetailModel(entity.Exported, 
                    CreateSignatureModels(entity.Signatures),
                    CreateDimensionModels(entity.Dimensions),
                    new CostTypeModel(
                        code: entity.CostType.Code ?? string.Empty,
                        name: entity.CostType.Name ?? string.Empty),
                    entity.Amount,
                    entity.IgnoreTransferPay,
                    entity.Comment ?? string.Empty);
            }
        }

        private IEnumerable<SignatureModel> CreateSignatureModels(List<SignatureEntity> entities)
        {
            foreach (var entity in entities)
            {
                yield return new SignatureModel(
                    code: entity.Code ?? string.Empty,
                    signature: entity.Signature ?? string.Empty);
            }
        }

        private IEnumerable<DimensionModel> CreateDimensionModels(List<DimensionEntity> entities)
        {
            foreach (var entity in entities)
            {
                yield return new DimensionModel(
                    value: entity.Value ?? string.Empty,
                    label: entity.Label ?? string.Empty);
            }
        }
    }
}
