/*
 * Serves calendar events for the selected account through a cache, while passing every other
 * calendar call straight to the REST calendar service. The constructor builds an
 * EventModelAccountCache whose loader is GetModelsFromApi. It also subscribes to six bus messages:
 * absence and callout request created, updated and deleted. Each of those asks the cache to
 * refresh, so a change to a request reaches the next event read. GetEventsAsync and
 * GetPlannedShiftsAsync read through the cache. Lookups by key and the availability check are not
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.ServiceLayer;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    internal sealed class CachedCalendarService : ServiceBase, ICalendarService
    {
        private readonly ICalendarService _CalendarService;
        private readonly IAccountService _AccountService;
        /// <summary>
        /// Shared by GetEventsAsync and GetPlannedShiftsAsync, so both see the same cached events
        /// for an account and date range.
        /// </summary>
        private readonly EventModelAccountCache<EventModelBase> _GetEventsCache;


        public CachedCalendarService(IRestCalendarService calendarService,
            IAccountService accountService,
            IBus bus, IAppStates appStates) : base(accountService)
        {
            _CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));

            // The cache gets GetModelsFromApi as its loader and the bus and app states from this
            // constructor; the bus subscriptions below rely on this field already being set.
            _GetEventsCache = new EventModelAccountCache<EventModelBase>(bus, GetModelsFromApi, appStates);

            // Only a refresh is requested here; the message content is ignored, so any absence or
            // callout change marks the whole cache for reload.
            bus.Subscribe<AbsenceRequestCreatedMessage>(_ => _GetEventsCache.RequestRefresh());
            bus.Subscribe<AbsenceRequestUpdatedMessage>(_ => _GetEventsCache.RequestRefresh());
            bus.Subscribe<AbsenceRequestDeletedMessage>(_ => _GetEventsCache.RequestRefresh());

            bus.Subscribe<CalloutRequestCreatedMessage>(_ => _GetEventsCache.RequestRefresh());
            bus.Subscribe<CalloutRequestUpdatedMessage>(_ => _GetEventsCache.RequestRefresh());
            bus.Subscribe<CalloutRequestDeletedMessage>(_ => _GetEventsCache.RequestRefresh());
        }

        public Task<IEnumerable<EventModelBase>> GetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Both bounds are cut to midnight, so a call for 09:30 to 17:00 on one day asks the
            // cache for the same range as a call covering that whole day.
            return _GetEventsCache.GetModels(GetSelectedAccountGuid(), start.Date, end.Date, cancellationToken);
        }

        public Task<AbsenceRequestEventModel> GetAbsenceRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            return _CalendarService.GetAbsenceRequestByKeyAsync(key, cancellationToken);
        }

        public async Task<IEnumerable<PlannedShiftEventModelBase>> GetPlannedShiftsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
        {
            var events = await GetEventsAsync(fromDate, toDate, cancellationToken);
            // OfType filters lazily over the cached sequence, keeping only planned-shift events
            // and dropping absences, callouts and other event types.
            return events.OfType<PlannedShiftEventModelBase>();
        }

        public Task<bool> IsCalendarAvailable(CancellationToken cancellationToken)
        {
            return _CalendarService.IsCalendarAvailable(cancellationToken);
        }

        public Task<ExtraRequestEventModel> GetExtraRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            return _CalendarService.GetExtraRequestByKeyAsync(key, cancellationToken);
        }

        /// <summary>
        /// Loader handed to the cache; it passes only the dates on to the inner service, with the
        /// account chosen by the cache call rather than passed here.
        /// </summary>
        private Task<IEnumerable<EventModelBase>> GetModelsFromApi(DateTime start, DateTime end,
            CancellationToken cancellationToken)
        {
            return _CalendarService.GetEventsAsync(start, end, cancellationToken);
        }
    }
}
