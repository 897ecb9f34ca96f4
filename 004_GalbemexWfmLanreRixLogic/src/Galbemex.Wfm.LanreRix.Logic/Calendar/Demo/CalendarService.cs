/*
 * Connects the calendar pipeline in CalendarServiceBase to the demo calendar data service, while
 * the model factory, absence service and extra service are passed up to the base. Each protected
 * fetch passes its arguments to the data service and returns that service's Result unchanged. The
 * overload without event types does one extra step: it first awaits GetDefaultCalendarEventTypes
 * and then passes that selection on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Absence.Demo;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Extra.Demo;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Demo;

internal sealed class CalendarService : CalendarServiceBase<EventEntity>, ICalendarService
    {
        #region Private Fields

        private readonly ICalendarDataService _DataService;

        #endregion

        #region Constructors

        public CalendarService(ICalendarDataService dataService, IModelFactory<EventEntity, EventModelBase> modelFactory, IAbsenceService absenceService, IExtraService extraService) : base(modelFactory, absenceService, extraService)
        {
            // The data service is stored exactly as given, with no null check made here.
            _DataService = dataService;
        }

        #endregion

        #region Protected Methods

        protected override Task<Result<IEnumerable<EventEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
        {
            return _DataService.GetEventsAsync(start, end, eventTypes, cancellationToken);
        }

        protected override async Task<Result<IEnumerable<EventEntity>>> InternalGetEventsAsync(DateTime start, DateTime end, CancellationToken cancellationToken)
        {
            // Resolves the default event types first, so this overload ends in the same
            // data-service call as the typed overload.
            var lEvents = await GetDefaultCalendarEventTypes(cancellationToken);

            return await _DataService.GetEventsAsync(start, end, lEvents, cancellationToken);
        }

        /// <summary>
        /// Fetches a single event by key, limited to the given event types.
        /// </summary>
        protected override Task<Result<EventEntity>> InternalGetEventByKeyAsync(string key, CalendarEventTypes eventTypes, CancellationToken cancellationToken)
        {
            return _DataService.GetEventByKeyAsync(key, eventTypes, cancellationToken);
        }

        #endregion
    }
