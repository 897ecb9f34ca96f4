/*
 * Gets a concrete callout service from a factory on every call, forwards the request to it and
 * announces successful changes on the message bus. When the factory yields null, each method
 * returns a neutral value instead of calling further. That value is null for a request, for
 * default values or for a delete result, an empty array for lists, and false for the two flags.
 * Create, edit and delete publish a message only when the inner call reports success, while reads
 * publish nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Factories;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
using Galbemex.Wfm.LanreRix.Logic.Messages;

namespace Galbemex.Wfm.LanreRix.Logic.Callouts;

internal sealed class CalloutsService : IRestCalloutsService
{
    private readonly ICalloutsServiceFactory _CalloutsServiceFactory;
    private readonly IBus _Bus;

    public CalloutsService(ICalloutsServiceFactory calloutsServiceFactory, IBus bus)
    {
        _CalloutsServiceFactory = calloutsServiceFactory ?? throw new ArgumentNullException(nameof(calloutsServiceFactory));
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
    }

    public async Task<CalloutRequestEventModelBase> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        // A null service yields null without any further call.
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        return calloutsService is null ? null : await calloutsService.GetCalloutRequest(selfServiceKey, cancellationToken);
    }

    public async Task<CalloutRequestEventModelBase> CreateCalloutRequest(string departmentCode, string dayDataKey,
        DateTime fromTime, DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        if (calloutsService == null)
            return null;

        var request = await calloutsService.CreateCalloutRequest(departmentCode, dayDataKey, fromTime,
            toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);

        // A null request counts as no change, so no created message goes out; the request is
        // returned either way.
        if (request != null)
        {
            _Bus.Publish(new CalloutRequestCreatedMessage());
        }
    
        return request;
    }

    public async Task<CalloutRequestEventModelBase> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime,
        DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        if (calloutsService == null)
            return null;

        var request = await calloutsService.EditCalloutRequest(selfServiceKey,departmentCode, dayDataKey, fromTime,
            toTime, comment, cancellationToken, reasonCodeKey, shiftCategoryKey);

        // As with create, the updated message is published only for a non-null result.
        if (request != null)
        {
            _Bus.Publish(new CalloutRequestUpdatedMessage());
        }

        return request;
    }

    public async Task<string> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        if (calloutsService == null)
            return null;

        var result = await calloutsService.DeleteCalloutRequest(selfServiceId, cancellationToken);

        // bool.TryParse accepts "true" in any letter case, with surrounding whitespace. A null,
        // "false" or anything else, such as "1", leaves res false, so no deleted message is
        // published. The raw string is returned, not the parsed flag.
        bool.TryParse(result, out var res);
        if (res)
        {
            _Bus.Publish(new CalloutRequestDeletedMessage());
        }

        return result;
    }

    public async Task<IEnumerable<ReasonCodeModel>> GetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        if (calloutsService == null)
            return Array.Empty<ReasonCodeModel>();

        var result = await calloutsService.GetReasonCodes(departmentCode, reasonCodeKey, cancellationToken);
        // A missing service and a null list from the service both become an empty array.
        return result ?? Array.Empty<ReasonCodeModel>();
    }

    public async Task<IEnumerable<ShiftCategoryModel>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        if (calloutsService == null)
            return Array.Empty<ShiftCategoryModel>();

        var result = await calloutsService.GetShiftCategories(departmentCode, cancellationToken);
        return result ?? Array.Empty<ShiftCategoryModel>();
    }
    
    public async Task<CalloutDefaultValuesModel> GetDefaultValues(CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        // With no service the result is null, which CachedCalloutsService hands on unchanged.
        return calloutsService is null ? null : await calloutsService.GetDefaultValues(cancellationToken);
    }

    public async Task<bool> IsCalloutRegistrationAvailable(CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        // The && short-circuits, so with no service the inner call is skipped and the result is
        // false.
        return calloutsService is not null && await calloutsService.IsCalloutRegistrationAvailable(cancellationToken);
    }

    public async Task<bool> IsReasonCodeRequired(CancellationToken cancellationToken)
    {
        var calloutsService = await _CalloutsServiceFactory.Create(cancellationToken);
        return calloutsService is not null && await calloutsService.IsReasonCodeRequired(cancellationToken);
    }
}
