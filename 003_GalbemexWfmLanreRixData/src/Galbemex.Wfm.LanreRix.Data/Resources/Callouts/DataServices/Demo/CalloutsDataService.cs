/*
 * Serves fixed, in-memory callout data for both ICalloutsDataService contracts. Every method
 * builds its result synchronously and wraps it in an already completed task with Task.FromResult.
 * No method reads its cancellation token, returns a failed Result, or touches network or storage.
 * The three static fields at the end supply reason codes, shift categories and default values that
 * several methods share. Each create, get or edit call builds a fresh entity, so nothing persists
 * between calls.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1;
using CalloutsV3 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.V3;
using CalloutEntity = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3.CalloutEntity;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.Demo;

public sealed class CalloutsDataService : ICalloutsDataService, CalloutsV3.ICalloutsDataService
{
    public Task<Result<CalloutEntity>> GetCalloutRequest(string selfServiceKey, CancellationToken cancellationToken)
    {
        // Start and End come from the local clock at call time and lie eight hours apart.
        // ActivateDate is that day in the current culture's short date format. ReasonCode and
        // ShiftCategory take the first list entries, Code "F" and Name "A".
        var response = new CalloutEntity
        {
            Key = selfServiceKey,
            Start = new EventDateTime { DateTime = DateTime.Now },
            End = new EventDateTime { DateTime = DateTime.Now.AddHours(8) },
            SelfServiceShift = new SelfServiceShift
            {
                ActivateDate = DateTime.Now.ToShortDateString(),
                Department = new DepartmentEntity
                {
                    Code = "1030",
                    DisplayName = "Ortopedisk avdeling",
                    Name = "Ortopedisk",
                    ShortName = "Ort",
                    TreeCode = ""
                },
                Key = Guid.NewGuid().ToString(),
                ShiftCode = "D",
                IsCombinationShift = false,
            },
            SelfServiceDepartment = new SelfServiceDepartment(),
            WorkHours = 6,
            Status = new Status(),
            Comment = string.Empty,
            ReasonCode = _ReasonCodes.FirstOrDefault(),
            ShiftCategory = _ShiftCategories.FirstOrDefault()
        };

        return Task.FromResult(new Result<CalloutEntity>(response));
    }

    public Task<Result<CalloutEntity>> CreateCalloutRequest(string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string? reasonCodeKey, string shiftCategoryKey, CancellationToken cancellationToken)
    {
        // Only the key is new; times, department code, day key and comment come from the
        // arguments. reasonCodeKey and shiftCategoryKey are not read, so ReasonCode is always the
        // "F" entry and ShiftCategory the "A" entry.
        var createdCallout = new CalloutEntity
        {
            Key = Guid.NewGuid().ToString(),
            Start = new EventDateTime { DateTime = fromTime },
            End = new EventDateTime { DateTime = toTime },
            SelfServiceShift = new SelfServiceShift
            {
                ActivateDate = fromTime.ToShortDateString(),
                Department = new DepartmentEntity
                {
                    Code = departmentCode,
                    DisplayName = "Dept10",
                    Name = "Department",
                    ShortName = "D10",
                    TreeCode = ""
                },
                Key = dayDataKey,
                ShiftCode = "D",
                IsCombinationShift = false,
            },
            SelfServiceDepartment = new SelfServiceDepartment(),
            WorkHours = 6,
            Status = new Status(),
            Comment = comment,
            ReasonCode = _ReasonCodes.FirstOrDefault(),
            ShiftCategory = _ShiftCategories.First()
        };

        return Task.FromResult(new Result<CalloutEntity>(createdCallout));
    }

    public Task<Result<CalloutEntity>> EditCalloutRequest(string selfServiceKey, string departmentCode, string dayDataKey, DateTime fromTime, DateTime toTime, string comment, string reasonCodeKey, string shiftCategoryKey, CancellationToken cancellationToken)
    {
        // Unlike creation, the passed keys are echoed back. reasonCodeKey and shiftCategoryKey go
        // onto new entities whose Code and Name are fixed. For example, passing the key of the "S"
        // reason code still returns Code "P".
        var editedCallout = new CalloutEntity
        {
            Key = selfServiceKey,
            Start = new EventDateTime { DateTime = fromTime },
            End = new EventDateTime { DateTime = toTime },
            SelfServiceShift = new SelfServiceShift
            {
                ActivateDate = fromTime.ToShortDateString(),
                Department = new DepartmentEntity
                {
                    Code = departmentCode,
                    DisplayName = "Dept10",
                    Name = "Department",
                    ShortName = "D10",
                    TreeCode = ""
                },
                Key = dayDataKey,
                ShiftCode = "D",
                IsCombinationShift = false,
            },
            SelfServiceDepartment = new SelfServiceDepartment(),
            WorkHours = 6,
            Status = new Status(),
            Comment = comment,
            ReasonCode = new Entities.V2._1.ReasonCodeEntity
            {
                Code = "P",
                Key = reasonCodeKey,
                Name = "Permisjon"
            },
            ShiftCategory = new ShiftCategoryEntity
            {
                Key = shiftCategoryKey,
                Name = "D"
            }
        };

        return Task.FromResult(new Result<CalloutEntity>(editedCallout));
    }

    public Task<Result<string>> DeleteCalloutRequest(string selfServiceId, CancellationToken cancellationToken)
    {
        // Returns the same success text for any id; nothing is removed because no callout state is
        // kept.
        return Task.FromResult(new Result<string>("response 200"));
    }

    public Task<Result<IEnumerable<Entities.V2._1.ReasonCodeEntity>>> GetReasonCodes(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
    {
        // Neither filter argument is read; every department and overtime code gets the same three
        // reason codes.
        var reasonCodes = new Result<IEnumerable<Entities.V2._1.ReasonCodeEntity>>(_ReasonCodes);
        return Task.FromResult(reasonCodes);
    }

    public Task<Result<IEnumerable<ShiftCategoryEntity>>> GetShiftCategories(string departmentCode, CancellationToken cancellationToken)
    {
        // The department code is not read; every caller gets the same three categories.
        return Task.FromResult(new Result<IEnumerable<ShiftCategoryEntity>>(_ShiftCategories));
    }

    public Task<Result<CalloutDefaultValuesEntity>> GetDefaultValues(CancellationToken cancellationToken)
    {
        return Task.FromResult(new Result<CalloutDefaultValuesEntity>(_CalloutDefaultValuesEntity));
    }

    /// <summary>
    /// Shared by GetCalloutRequest, CreateCalloutRequest and GetReasonCodes. Its order matters,
    /// since the first two methods pick the first entry.
    /// </summary>
    private static readonly IEnumerable<Entities.V2._1.ReasonCodeEntity> _ReasonCodes = new List<Entities.V2._1.ReasonCodeEntity>
    {
        new() { Code = "F", Key = "a8939b86-c0df-419f-8845-2c41a7e1a36a", Name = "Ferievikar" },
        new() { Code = "P", Key = "9bd4b91d-9cb8-4a14-84ba-d73201a69aa1", Name = "Permisjon" },
        new() { Code = "S", Key = "85215b21-7d63-4e0a-8724-5fabc63898df", Name = "Sykevikar" }
    };

    /// <summary>
    /// The first entry, "A", becomes the ShiftCategory of every created or fetched callout. First()
    /// in CreateCalloutRequest relies on this list being non-empty.
    /// </summary>
    private static readonly IEnumerable<ShiftCategoryEntity> _ShiftCategories = new List<ShiftCategoryEntity>
    {
        new() { Key = "98f9f9c9-492f-49c9-ae25-7432bda1d396", Name = "A" },
        new() { Key = "7ef888a0-600f-463f-a52f-46effeddab4c", Name = "B" },
        new() { Key = "3a32f2fe-98b7-4152-8c1b-1d2159d3bad1", Name = "C" },
    };

    /// <summary>
    /// ReasonCodeKey equals the key of the "P" entry in _ReasonCodes. ShiftCategoryKey is a GUID
    /// made once at type initialisation, so it stays fixed for the process and differs from all
    /// three _ShiftCategories keys.
    /// </summary>
    private static readonly CalloutDefaultValuesEntity _CalloutDefaultValuesEntity = new()
    {
        ReasonCodeKey = "9bd4b91d-9cb8-4a14-84ba-d73201a69aa1",
        ShiftCategoryKey = Guid.NewGuid().ToString()
    };
}
