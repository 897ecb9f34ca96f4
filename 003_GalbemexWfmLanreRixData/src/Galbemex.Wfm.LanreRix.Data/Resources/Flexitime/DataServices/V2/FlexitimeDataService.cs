/*
 * Sends flexitime requests under the api/v2 path through the GetAsync and PostAsync helpers
 * inherited from AppDataServiceBase. Balance, clock status, action report and paged history are
 * reads: each names a path and the type the result is read into, and passes any inputs as an
 * anonymous object of named values. Clock in and clock out each build a ClockAction that differs
 * only in Direction and post it to the shared clock path. The class holds no fields of its own, so
 * its calls need no set order.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models;
using System.Threading;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.V2
{
    /// <summary>
    /// Data service for Flexitime
    /// </summary>
    public sealed class FlexitimeDataService : AppDataServiceBase, IFlexitimeDataService
    {
        public FlexitimeDataService(IAppDataServiceFactory dataServiceFactory)
            : base(dataServiceFactory)
        {
        }

        public Task<Result<double?>> GetBalanceAsync(CancellationToken cancellationToken)
        {
            return GetAsync<double?>("api/v2/flexitime/balance", cancellationToken);
        }

        public Task<Result<ClockStatusEntity>> GetClockStatusAsync(CancellationToken cancellationToken)
        {
            return GetAsync<ClockStatusEntity>("api/v2/flexitime/clock/status", cancellationToken);
        }

        public Task<Result<string>> ClockIn(TimeSpan? time, string comment, CancellationToken cancellationToken)
        {
            // A null time falls back to the current local time of day. ClockActionCreated is read
            // separately, as the moment the model is built.
            var model = new ClockAction()
            {
                Direction = Direction.ClockIn,
                ClockingTime = GetClockTime(time ?? DateTime.Now.TimeOfDay),
                ClockActionCreated = DateTime.Now,
                Comment = comment
            };
            return PostAsync("api/v2/flexitime/clock", cancellationToken, model);
        }

        public Task<Result<string>> ClockOut(TimeSpan? time, string comment, CancellationToken cancellationToken)
        {
            var model = new ClockAction()
            {
                Direction = Direction.ClockOut,
                ClockingTime = GetClockTime(time ?? DateTime.Now.TimeOfDay),
                ClockActionCreated = DateTime.Now,
                Comment = comment
            };
            return PostAsync("api/v2/flexitime/clock", cancellationToken, model);
        }

        public Task<Result<ActionReportEntity>> GetReportAsync(string stampId, CancellationToken cancellationToken)
        {
            return GetAsync<ActionReportEntity>($"api/v2/flexitime/clock/report", cancellationToken, new { stampId });
        }

        /// <summary>
        /// from, to, pageSize and page are handed on as named values with no checks here, so an
        /// empty or reversed range reaches the endpoint as given.
        /// </summary>
        public Task<Result<IEnumerable<FlexPeriodEntity>>> GetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken)
        {
            return GetAsync<IEnumerable<FlexPeriodEntity>>($"api/v2/flexitime/history", cancellationToken, new { from, to, pageSize, page });
        }

        /// <summary>
        /// Combines today's local date with the given time of day, so 14:15 gives today at 14:15.
        /// </summary>
        private DateTime GetClockTime(TimeSpan time)
        {
            return DateTime.Today.Add(time);
        }
    }
}
