/*
 * The shared contract that the Demo, V1, V2, V2._1, V3 and REST callouts interfaces extend. It
 * covers reading, creating, editing and deleting a callout request, looking up reason codes, shift
 * categories and default values, and two feature checks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Models;
namespace Galbemex.Wfm.LanreRix.Logic.Callouts;

public interface ICalloutsService
{
    Task<CalloutRequestEventModelBase> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken);

    /// <summary>
    /// The optional reason code and shift category keys come after the cancellation token and
    /// default to null, so callers that omit them still pass the token by position.
    /// </summary>
    Task<CalloutRequestEventModelBase> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime,
        string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null);

    Task<CalloutRequestEventModelBase> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime,
        DateTime toTime, string comment, CancellationToken cancellationToken, string reasonCodeKey = null, string shiftCategoryKey = null);

    Task<string> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken);

    Task<IEnumerable<ReasonCodeModel>> GetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken);

    Task<IEnumerable<ShiftCategoryModel>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken);

    Task<CalloutDefaultValuesModel> GetDefaultValues(CancellationToken cancellationToken);

    Task<bool> IsCalloutRegistrationAvailable(CancellationToken cancellationToken);

    Task<bool> IsReasonCodeRequired(CancellationToken cancellationToken);
}
