/*
 * Turns entities of a version-specific type into AvailableShiftEventModelBase models for the
 * available-shifts feature. Subclasses supply the five Internal* calls, which fetch, delete,
 * confirm or update entities and return LanguageExt Result values. Each public method awaits one
 * of these calls and passes the Result to HandleResult from RestServiceBase, along with a
 * projection through the injected model factory. The single-entity operations wrap the entity in a
 * one-element array because the factory converts sequences only, then take the first model. Only
 * the listing call changes its input before forwarding it.
 */
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

internal abstract class AvailableShiftsServiceBase<TEntity> : RestServiceBase where TEntity : class
{
    /// <summary>
    /// Every public method uses this factory. It is set once in the constructor, which throws
    /// ArgumentNullException on null, so it is never null afterwards.
    /// </summary>
    private readonly IModelFactory<TEntity, AvailableShiftEventModelBase> _ModelFactory;

    protected abstract Task<Result<IEnumerable<TEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken);
    protected abstract Task<Result<TEntity>> InternalGetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken);
    protected abstract Task<Result<TEntity>> InternalDeleteEventAsync(string shiftKey, CancellationToken cancellationToken);
    protected abstract Task<Result<TEntity>> InternalSetEventAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken);
    protected abstract Task<Result<TEntity>> InternalUpdateEventAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken);

    protected AvailableShiftsServiceBase(IModelFactory<TEntity, AvailableShiftEventModelBase> modelFactory)
    {
        _ModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    }

    public async Task<IEnumerable<AvailableShiftEventModelBase>?> GetAvailableShiftsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
    {
        // Set the start date to yesterday if it is earlier than yesterday
        var yesterday = DateTime.Today.AddDays(-1);
        // Clamps start to yesterday at local midnight: a start three days back becomes yesterday
        // 00:00, while a start of tomorrow passes unchanged. End is not adjusted, so an end before
        // yesterday reaches InternalGetEventsAsync with a start later than itself.
        start = start < yesterday ? yesterday : start;

        var result = await InternalGetEventsAsync(start, end, cancellationToken);

        return HandleResult(result, entities => _ModelFactory.CreateModels(entities));
    }

    public async Task<AvailableShiftEventModelBase?> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var result = await InternalGetYesPleaseAsync(shiftKey, cancellationToken);

        // The entity goes into the factory as a one-element array, and FirstOrDefault yields null
        // if the factory produces no model for it. The delete, confirm and update methods below
        // use the same projection.
        return HandleResult(result, entity => _ModelFactory.CreateModels(new[] { entity }).FirstOrDefault());
    }

    public async Task<AvailableShiftEventModelBase?> DeleteYesPleaseAsync(string shiftKey, CancellationToken cancellationToken)
    {
        var result = await InternalDeleteEventAsync(shiftKey, cancellationToken);

        return HandleResult(result, entity => _ModelFactory.CreateModels(new[] { entity }).FirstOrDefault());
    }

    public async Task<AvailableShiftEventModelBase?> ConfirmYesPleaseAsync(string shiftKey, string yesPleaseComment, CancellationToken cancellationToken)
    {
        var result = await InternalSetEventAsync(shiftKey, yesPleaseComment, cancellationToken);

        return HandleResult(result, entity => _ModelFactory.CreateModels(new[] { entity }).FirstOrDefault());
    }

    public async Task<AvailableShiftEventModelBase?> UpdateYesPleaseAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken)
    {
        var result = await InternalUpdateEventAsync(shiftId, yesPleaseComment, cancellationToken);
        
        return HandleResult(result, entity => _ModelFactory.CreateModels(new[] { entity }).FirstOrDefault());
    }
    
    /// <summary>
    /// Completes synchronously with true for every subclass, without calling any Internal* method
    /// or looking at the token.
    /// </summary>
    public Task<bool> IsAvailableShiftsAvailableAsync(CancellationToken cancellationToken)
    {
        return Task.FromResult(true);
    }
}
