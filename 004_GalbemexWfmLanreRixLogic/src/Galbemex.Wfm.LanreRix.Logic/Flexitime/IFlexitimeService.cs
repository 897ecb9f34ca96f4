/*
 * The shared flexitime contract: balance, clock status, clocking in and out with an optional time
 * and comment, a report by stamp id, availability checks and paged history. Most results are
 * nullable, so callers must handle a missing value.
 */
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	public interface IFlexitimeService
	{
		Task<double?> GetBalanceAsync(CancellationToken cancellationToken);

		Task<ClockStatusModel?> GetClockStatusAsync(CancellationToken cancellationToken);

		Task<string?> ClockIn(TimeSpan? time, string? comment, CancellationToken cancellationToken);

		Task<string?> ClockOut(TimeSpan? time, string? comment, CancellationToken cancellationToken);

		Task<ActionReportModel?> GetReportAsync(string stampId, CancellationToken cancellationToken);

		Task<bool> IsFlexAvailable(CancellationToken cancellationToken);

		Task<bool> IsFlexHistoryAvailable(CancellationToken cancellationToken);

		Task<IEnumerable<FlexPeriodModel>> GetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken);
	}
}
