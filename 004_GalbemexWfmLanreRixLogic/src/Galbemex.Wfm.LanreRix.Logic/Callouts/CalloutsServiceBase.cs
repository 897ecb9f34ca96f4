/*
 * Serves as the template for callout services backed by calls that return a LanguageExt Result.
 * Each public method awaits the matching abstract Internal method, which derived classes implement
 * for their entity type. It then passes the Result to HandleResult from RestServiceBase, together
 * with a mapping from entity to model. Callout request entities are mapped through the injected
 * model factory, while reason codes, shift categories and default values are mapped inline here.
 * Registration availability is answered without calling any derived method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
namespace Galbemex.Wfm.LanreRix.Logic.Callouts;

internal abstract class CalloutsServiceBase<TEntity> : RestServiceBase where TEntity : class
{
    protected CalloutsServiceBase(IModelFactory<TEntity, CalloutRequestEventModelBase> calloutModelFactory)
    {
        _CalloutModelFactory = calloutModelFactory ?? throw new ArgumentNullException(nameof(calloutModelFactory));
    }

    #region Interface implementation

    public async Task<CalloutRequestEventModelBase> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        var result = await InternalGetCalloutRequest(selfServiceKey, cancellationToken);
        // The factory works on sequences, so the single entity is wrapped in a one-element array
        // and the first model is taken. If the factory returns no models, First throws
        // InvalidOperationException.
        return HandleResult(result, entity =>
            _CalloutModelFactory.CreateModels(new[] { entity }).First());
    }

    public async Task<CalloutRequestEventModelBase> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        var result = await InternalCreateCalloutRequest(departmentCode, dayDataKey, fromTime, toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);
        return HandleResult(result, entity =>
            _CalloutModelFactory.CreateModels(new[] { entity }).First());
    }

    public async Task<CalloutRequestEventModelBase> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        var result = await InternalEditCalloutRequest(selfServiceKey, departmentCode, dayDataKey, fromTime, toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);
        return HandleResult(result, entity =>
            _CalloutModelFactory.CreateModels(new[] { entity }).First());
    }

    public async Task<string> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        var result = await InternalDeleteCalloutRequest(selfServiceId, cancellationToken);
        // The delete string goes through HandleResult with no mapping; CalloutsService later
        // parses it as a boolean to decide whether to publish.
        return HandleResult<string>(result);
    }

    public async Task<IEnumerable<ReasonCodeModel>> GetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
    {
        var result = await InternalGetReasonCodes(departmentCode, reasonCodeKey, cancellationToken);
        // Only Key, Code and Name of each entity are carried into the model. The Select is
        // deferred, so the models are built when the sequence is enumerated and built again on
        // each enumeration.
        return HandleResult<IEnumerable<ReasonCodeEntity>, IEnumerable<ReasonCodeModel>>(result, entities =>
        {
            return entities.Select(entity => new ReasonCodeModel(entity.Key, entity.Code, entity.Name));
        });
    }

    public async Task<IEnumerable<ShiftCategoryModel>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken)
    {
        var result = await InternalGetShiftCategories(departmentCode, cancellationToken);
        return HandleResult<IEnumerable<ShiftCategoryEntity>, IEnumerable<ShiftCategoryModel>>(result, entities =>
        {
            // Shift categories keep only Key and Name, and the projection is deferred in the same
            // way.
            return entities.Select(entity => new ShiftCategoryModel(entity.Key, entity.Name));
        });
    }

    public async Task<CalloutDefaultValuesModel> GetDefaultValues(CancellationToken cancellationToken)
    {
        var result = await InternalGetDefaultValues(cancellationToken);
        // The mapping copies only the two default keys. A model with no keys set is passed to
        // HandleResult as a third argument, which no other method here supplies.
        return HandleResult(result, entity =>
            new CalloutDefaultValuesModel()
            {
                ReasonCodeKey = entity.ReasonCodeKey, ShiftCategoryKey = entity.ShiftCategoryKey
            },
        new CalloutDefaultValuesModel());
    }

    public async Task<bool> IsReasonCodeRequired(CancellationToken cancellationToken)
    {
        var result = await InternalIsReasonCodeRequired(cancellationToken);
        // The bool Result goes to HandleResult without a mapping.
        return HandleResult(result);
    }
    
    /// <summary>
    /// This method is neither abstract nor virtual, so every derived service reports registration
    /// as available and makes no call. The cancellation token is ignored.
    /// </summary>
    public Task<bool> IsCalloutRegistrationAvailable(CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }

    #endregion

    #region Abstract methods

    /// <summary>
    /// Derived classes supply these eight operations. Each returns a Result rather than a model and
    /// leaves mapping to the public method that calls it.
    /// </summary>
    protected abstract Task<Result<TEntity>> InternalGetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken);

    protected abstract Task<Result<TEntity>> InternalCreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null);

    protected abstract Task<Result<TEntity>> InternalEditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null);

    /// <summary>
    /// Deletion yields a plain string rather than an entity, so no model factory is involved.
    /// </summary>
    protected abstract Task<Result<string>> InternalDeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken);

    protected abstract Task<Result<IEnumerable<ReasonCodeEntity>>> InternalGetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken);
    
    protected abstract Task<Result<IEnumerable<ShiftCategoryEntity>>> InternalGetShiftCategories(string departmentCode, CancellationToken cancellationToken);
    
    protected abstract Task<Result<CalloutDefaultValuesEntity>> InternalGetDefaultValues(CancellationToken cancellationToken);
    
    protected abstract Task<Result<bool>> InternalIsReasonCodeRequired(CancellationToken cancellationToken);

    #endregion

    #region Private members

    /// <summary>
    /// The factory is used only by the three callout request methods; the other entity types are
    /// mapped inline.
    /// </summary>
    private readonly IModelFactory<TEntity, CalloutRequestEventModelBase> _CalloutModelFactory;

    #endregion
}
