/*
 * Sends flexitime requests under the api/v1 path through the GetAsync and PostAsync helpers
 * inherited from AppDataServiceBase, which is built from the factory passed to the constructor.
 * The balance, clock status and action report calls each name a fixed path and the type the result
 * is read into. Clock in and clock out each build a ClockAction that differs only in Direction,
 * post it to the same clock path and return the string result. The class holds no fields of its
 * own, so its calls need no set order.
 */
using LanguageExt.Common;
using System;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models;
using System.Threading;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.V1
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
            return GetAsync<double?>("api/v1/flexitime/balance", cancellationToken);
        }

        public Task<Result<ClockStatusEntity>> GetClockStatusAsync(CancellationToken cancellationToken)
        {
            return GetAsync<ClockStatusEntity>("api/v1/flexitime/clock/status", cancellationToken);
        }

        public Task<Result<string>> ClockIn(TimeSpan? time, string comment, CancellationToken cancellationToken)
        {
            // When time is null, the current local time of day is used. ClockingTime pairs that
            // time with today's date, while ClockActionCreated records the moment the model was
            // built.
            var model = new ClockAction()
            {
                Direction = Direction.ClockIn,
                ClockingTime = GetClockTime(time ?? DateTime.Now.TimeOfDay),
                ClockActionCreated = DateTime.Now,
                Comment = comment
            };
            return PostAsync("api/v1/flexitime/clock", cancellationToken, model);
        }

        public Task<Result<string>> ClockOut(TimeSpan? time, string comment, CancellationToken cancellationToken)
        {
            // Built exactly as in ClockIn; only Direction differs.
            var model = new ClockAction()
            {
                Direction = Direction.ClockOut,
                ClockingTime = GetClockTime(time ?? DateTime.Now.TimeOfDay),
                ClockActionCreated = DateTime.Now,
                Comment = comment
            };
            return PostAsync("api/v1/flexitime/clock", cancellationToken, model);
        }

        public Task<Result<ActionReportEntity>> GetReportAsync(string stampId, CancellationToken cancellationToken)
        {
            return GetAsync<ActionReportEntity>($"api/v1/flexitime/clock/report", cancellationToken, new { stampId });
        }

        /// <summary>
        /// Adds the time of day to midnight of today's local date, so 08:30 gives today at 08:30,
        /// while a span of 25 hours would land at 01:00 tomorrow.
        /// </summary>
        private DateTime GetClockTime(TimeSpan time)
        {
            return DateTime.Today.Add(time);
        }
    }
}
