/*
 * Third version of the callout contract: create and edit also take a reason code key and a shift
 * category key. Three lookup calls list reason codes and shift categories per department and fetch
 * default values. Members carry no access modifier, which in a C# interface still leaves them
 * public.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V3;

public interface ICalloutsDataService
{
    Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3.CalloutEntity>> GetCalloutRequest(
        string selfServiceKey, CancellationToken cancellationToken);

    Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3.CalloutEntity>> CreateCalloutRequest(
        string departmentCode,
        string dayDataKey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        string reasonCodeKey,
        string shiftCategoryKey,
        CancellationToken cancellationToken);

    Task<Result<Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3.CalloutEntity>> EditCalloutRequest(
        string selfServiceKey,
        string departmentCode,
        string dayDataKey,
        DateTime fromTime,
        DateTime toTime,
        string comment,
        string reasonCodeKey,
        string shiftCategoryKey,
        CancellationToken cancellationToken);

    Task<Result<string>> DeleteCalloutRequest(
        string selfServiceKey,
        CancellationToken cancellationToken);

    /// <summary>
    /// Reason codes come back as the V2._1 entity type rather than a V3 one, and reasonCodeKey is
    /// nullable, so a caller may pass null for it.
    /// </summary>
    Task<Result<IEnumerable<Entities.V2._1.ReasonCodeEntity>>> GetReasonCodes(string departmentCode, string? reasonCodeKey, CancellationToken cancellationToken);

    Task<Result<CalloutDefaultValuesEntity>> GetDefaultValues(CancellationToken cancellationToken);

    Task<Result<IEnumerable<ShiftCategoryEntity>>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken);
}
