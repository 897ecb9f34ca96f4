/*
 * Shared calendar logic over a version-specific event entity. Subclasses fetch raw entities
 * through the three abstract methods, and this class passes each Result to HandleResult together
 * with a function that builds models through the injected model factory. Listing methods supply an
 * empty array as the fallback value. Key lookups build models from a single entity and keep one
 * only if it is of the requested request type. GetDefaultCalendarEventTypes gives subclasses a
 * type mask made of the planned types plus the request types that the absence and extra services
 * report as available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar
{
    internal abstract class CalendarServiceBase<TEntity> : RestServiceBase
        where TEntity : class
    {
        /// <summary>
        /// Bit flags combined with |, so this one value asks for all seven planned kinds. Request
        /// kinds are added at run time by GetDefaultCalendarEventTypes, not here.
        /// </summary>
        private const CalendarEventTypes PlannedEventTypes =
            CalendarEventTypes.PlannedShifts |
            CalendarEventTypes.SubShiftCodes |
            CalendarEventTypes.PlannedAbsences |
            CalendarEventTypes.TaskAssignments |
            CalendarEventTypes.PlannedCallouts |
            CalendarEventTypes.Holidays |
            CalendarEventTypes.CallOutSelfServices;

        private readonly IModelFactory<TEntity, EventModelBase> _ModelFactory;
        private readonly IAbsenceService _AbsenceService;
        private readonly IExtraService _ExtraService;

        protected CalendarServiceBase(IModelFactory<TEntity, EventModelBase> modelFactory, IAbsenceService absenceService, IExtraService extraService)
        {
            _ModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
            _AbsenceService = absenceService ?? throw new ArgumentNullException(nameof(absenceService));
            _ExtraService = extraService ?? throw new ArgumentNullException(nameof(extraService));
        }

        protected abstract Task<Result<IEnumerable<TEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken);

        protected abstract Task<Result<IEnumerable<TEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken);

        protected abstract Task<Result<TEntity>> InternalGetEventByKeyAsync(string key, CalendarEventTypes eventTypes, CancellationToken cancellationToken);

        public async Task<IEnumerable<EventModelBase>> GetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Uses the overload without a type mask, so which event types are fetched is up to the
            // subclass.
            var result = await InternalGetEventsAsync(start, end, cancellationToken);

            return HandleResult(result, CreateModels, Array.Empty<EventModelBase>());
        }

        public async Task<AbsenceRequestEventModel> GetAbsenceRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            var result = await InternalGetEventByKeyAsync(key, CalendarEventTypes.AbsenceRequest, cancellationToken);

            // The single entity is wrapped in an array so the list-based model factory can be
            // used. OfType then drops a model of any other type; for example, if an extra request
            // comes back for this key, the result is null.
            return HandleResult(result, entity => CreateModels(new[] { entity }).OfType<AbsenceRequestEventModel>().FirstOrDefault());
        }

        public async Task<IEnumerable<PlannedShiftEventModelBase>> GetPlannedShiftsAsync(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
        {
            // Only the PlannedShifts flag is requested, and OfType keeps only planned-shift models
            // from whatever the factory builds.
            var result = await InternalGetEventsAsync(fromDate, toDate, CalendarEventTypes.PlannedShifts, cancellationToken);

            return HandleResult(result, entities => CreateModels(entities).OfType<PlannedShiftEventModelBase>(), Array.Empty<PlannedShiftEventModelBase>());
        }

        public Task<bool> IsCalendarAvailable(CancellationToken cancellationToken)
        {
            // Returns true without making any request.
            return Task.FromResult(true);
        }

        public async Task<ExtraRequestEventModel> GetExtraRequestByKeyAsync(string key, CancellationToken cancellationToken)
        {
            var result = await InternalGetEventByKeyAsync(key, CalendarEventTypes.ExtraRequest, cancellationToken);

            return HandleResult(result, entity => CreateModels(new[] { entity }).OfType<ExtraRequestEventModel>().FirstOrDefault());
        }

        /// <summary>
        /// Gets the event types to fetch: the planned events, plus the requests the user may register.
        /// </summary>
        protected async Task<CalendarEventTypes> GetDefaultCalendarEventTypes(CancellationToken cancellationToken)
        {
            // The absence check runs before the extra check. Example: with absence requests
            // available and extra not, the mask is the seven planned flags plus AbsenceRequest.
            var eventTypes = PlannedEventTypes;

            if (await _AbsenceService.IsAbsenceRequestAvailable(cancellationToken))
            {
                eventTypes |= CalendarEventTypes.AbsenceRequest;
            }

            if (await _ExtraService.IsExtraAvailable(cancellationToken))
            {
                eventTypes |= CalendarEventTypes.ExtraRequest;
            }

            return eventTypes;
        }

        private IEnumerable<EventModelBase> CreateModels(IEnumerable<TEntity?> entities)
        {
            // A null sequence becomes empty, and null entries are removed before the factory sees
            // them. The ! only suppresses the nullable warning for the filtered sequence.
            return _ModelFactory.CreateModels((entities ?? []).Where(entity => entity is not null)!);
        }
    }
}
