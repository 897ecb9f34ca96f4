/*
 * Provides the shared bank-list pipeline: a subclass fetches raw entities wrapped in a LanguageExt
 * Result, and the base passes that Result to HandleResult from RestServiceBase. On that path the
 * injected model factory turns the entity collection into BankModel values, and an empty
 * collection is passed as the third argument.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.BankList;

public abstract class BankListServiceBase<TEntity> : RestServiceBase
    where TEntity : class
{
    #region Private Fields

    private readonly IModelFactory<TEntity, BankModel> _BankModelFactory;

    #endregion

    #region Constructors

    protected BankListServiceBase(IModelFactory<TEntity, BankModel> bankModelFactory)
    {
        _BankModelFactory = bankModelFactory ?? throw new ArgumentNullException(nameof(bankModelFactory));
    }

    #endregion

    #region Public Methods

    public async Task<IEnumerable<BankModel>> GetBankListAsync(CancellationToken cancellationToken)
    {
        var lResult = await InternalGetBankListAsync(cancellationToken);

        return HandleResult<IEnumerable<TEntity>, IEnumerable<BankModel>>(lResult, entity => _BankModelFactory.CreateModels(entity), []);
    }

    #endregion

    #region Abstract Methods

    /// <summary>
    /// Implementations return the unconverted entities; conversion to models is left to
    /// GetBankListAsync above.
    /// </summary>
    protected abstract Task<Result<IEnumerable<TEntity>>> InternalGetBankListAsync(CancellationToken cancellationToken);

    #endregion
}
