/*
 * Version 3.0 of the callout client: records are still key-based, but the V2.1 overtime code is
 * replaced by a reasonCodeKey and a shiftCategoryKey. Three lookups supply reason codes, shift
 * categories and default values for those fields. Reason codes reuse the V2.1 ReasonCodeEntity
 * through the alias, so the V3 reason-code response is read into that same class.
 */
using LanguageExt.Common;
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using ReasonCodeEntity = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1.ReasonCodeEntity;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V3;

public sealed class CalloutsDataService(IAppDataServiceFactory dataServiceFactory) : AppDataServiceBase(dataServiceFactory), ICalloutsDataService
{
    public Task<Result<CalloutEntity>> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        return GetAsync<CalloutEntity>($"api/v3.0/callouts/selfservices/{selfServiceKey}", cancellationToken);
    }

    /// <summary>
    /// Create sends seven fields; reasonCodeKey and shiftCategoryKey have the same names as the two
    /// fields of the CalloutDefaultValuesEntity that GetDefaultValues returns.
    /// </summary>
    public Task<Result<CalloutEntity>> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string reasonCodeKey, string shiftCategoryKey, CancellationToken cancellationToken)
    {
        return PostAsync<CalloutEntity>(
            $"api/v3.0/callouts/selfservices",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataKey = dayDataKey,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment,
                reasonCodeKey = reasonCodeKey,
                shiftCategoryKey = shiftCategoryKey
            });
    }

    /// <summary>
    /// Edit sends the same seven fields as create, to the record's own path.
    /// </summary>
    public Task<Result<CalloutEntity>> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string reasonCodeKey, string shiftCategoryKey, CancellationToken cancellationToken)
    {
        return PutAsync<CalloutEntity>(
            $"api/v3.0/callouts/selfservices/{selfServiceKey}",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                dayDataKey = dayDataKey,
                fromTime = fromTime,
                toTime = toTime,
                comment = comment,
                reasonCodeKey = reasonCodeKey,
                shiftCategoryKey = shiftCategoryKey
            });
    }

    /// <summary>
    /// The key is sent both in the path and as the extra argument to DeleteAsync.
    /// </summary>
    public Task<Result<string>> DeleteCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        return DeleteAsync<string>($"api/v3.0/callouts/selfservices/{selfServiceKey}", cancellationToken, selfServiceKey);
    }

    /// <summary>
    /// The filter object names its second member reasonCodeKey, not V2.1's overtimeCodeKey, so the
    /// field sent to v3.0 differs even though the returned entity type is shared.
    /// </summary>
    public Task<Result<System.Collections.Generic.IEnumerable<ReasonCodeEntity>>> GetReasonCodes(string departmentCode, string reasonCodeKey, CancellationToken cancellationToken)
    {
        return GetAsync<System.Collections.Generic.IEnumerable<ReasonCodeEntity>>(
            $"api/v3.0/Callouts/reasoncodes",
            cancellationToken,
            new
            {
                departmentCode = departmentCode,
                reasonCodeKey = reasonCodeKey
            }
        );
    }

    /// <summary>
    /// Filters shift categories by department only; the element type is written out in full as
    /// Entities.V3.ShiftCategoryEntity, the class declared beside the V3 CalloutEntity.
    /// </summary>
    public Task<Result<System.Collections.Generic.IEnumerable<Entities.V3.ShiftCategoryEntity>>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken)
    {
        return GetAsync<System.Collections.Generic.IEnumerable<Entities.V3.ShiftCategoryEntity>>(
            $"api/v3.0/Callouts/shiftcategories",
            cancellationToken,
            new
            {
                departmentCode = departmentCode
            }
        );
    }    

    /// <summary>
    /// Takes no filter and no path parameter; the result holds one reasonCodeKey and one
    /// shiftCategoryKey.
    /// </summary>
    public Task<Result<CalloutDefaultValuesEntity>> GetDefaultValues(CancellationToken cancellationToken)
    {
        return GetAsync<CalloutDefaultValuesEntity>(
            $"api/v3.0/Callouts/defaultValues",
            cancellationToken
        );
    }
}
