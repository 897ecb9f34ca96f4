/*
 * Contract for flexitime: read the balance and clock status, clock in or out, and fetch a report
 * by stamp id.
 */
using System;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.V1;

public interface IFlexitimeDataService
{
    /// <summary>
    /// The value type is nullable, so a successful Result may still carry a null balance.
    /// </summary>
    public Task<Result<double?>> GetBalanceAsync(CancellationToken cancellationToken);

    public Task<Result<ClockStatusEntity>> GetClockStatusAsync(CancellationToken cancellationToken);
    /// <summary>
    /// Time and comment are both nullable, here and in ClockOut.
    /// </summary>
    public Task<Result<string>> ClockIn(TimeSpan? time, string? comment, CancellationToken cancellationToken);

    public Task<Result<string>> ClockOut(TimeSpan? time, string? comment, CancellationToken cancellationToken);

    public Task<Result<ActionReportEntity>> GetReportAsync(string stampId, CancellationToken cancellationToken);
}
