/*
 * Fronts the flexitime feature by asking IFlexitimeServiceFactory for an implementation on every
 * call and forwarding the call, with its arguments and cancellation token, to that implementation.
 * Nothing is cached, so the implementation used can change between calls, and the injected factory
 * is the only state. When the factory yields null, the value-returning methods answer null, the
 * availability checks answer false and GetHistory answers an empty sequence, so callers can tell
 * "no backend" apart from a thrown error.
 */
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
    internal sealed class FlexitimeService : IFlexitimeService
    {
        /// <summary>
        /// Only dependency; the constructor rejects null, so the methods below never check it.
        /// </summary>
        private readonly IFlexitimeServiceFactory _ServiceFactory;

        public FlexitimeService(IFlexitimeServiceFactory serviceFactory)
        {
            _ServiceFactory = serviceFactory ?? throw new ArgumentNullException(nameof(serviceFactory));
        }

        public async Task<double?> GetBalanceAsync(CancellationToken cancellationToken)
        {
            // Resolved per call instead of once in the constructor, so each call sees whatever
            // implementation the factory picks at that moment; the token goes to the resolution as
            // well as to the forwarded call.
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                return null;
            }

            return await service.GetBalanceAsync(cancellationToken);
        }

        public async Task<ClockStatusModel?> GetClockStatusAsync(CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                return null;
            }

            return await service.GetClockStatusAsync(cancellationToken);
        }

        public async Task<string?> ClockIn(TimeSpan? time, string? comment, CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                return null;
            }

            return await service.ClockIn(time, comment, cancellationToken);
        }

        public async Task<string?> ClockOut(TimeSpan? time, string? comment, CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                return null;
            }

            return await service.ClockOut(time, comment, cancellationToken);
        }

        public async Task<ActionReportModel?> GetReportAsync(string stampId, CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                return null;
            }

            return await service.GetReportAsync(stampId, cancellationToken);
        }

        public async Task<bool> IsFlexAvailable(CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            // The && short-circuits, so with no implementation the awaited check is skipped and
            // false is returned.
            return service != null && await service.IsFlexAvailable(cancellationToken);
        }

        public async Task<bool> IsFlexHistoryAvailable(CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            return service != null && await service.IsFlexHistoryAvailable(cancellationToken);
        }

        public async Task<IEnumerable<FlexPeriodModel>> GetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken)
        {
            var service = await _ServiceFactory.Create(cancellationToken);
            if (service is null)
            {
                // Empty instead of null keeps the non-nullable return type, so callers can
                // enumerate the result without a null check.
                return Array.Empty<FlexPeriodModel>();
            }

            return await service.GetHistory(from, to, pageSize, page, cancellationToken);
        }
    }
}
