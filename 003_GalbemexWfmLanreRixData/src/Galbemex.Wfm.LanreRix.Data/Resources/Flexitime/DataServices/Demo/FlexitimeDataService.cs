/*
 * Simulates flexitime in memory. ClockIn and ClockOut set a static direction status that
 * GetClockStatusAsync reports with the current time. Balance and report return fixed numbers, and
 * history is generated at random. The status field is static, so all instances share it for the
 * life of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.Demo;

public sealed class FlexitimeDataService : IFlexitimeDataService, V2.IFlexitimeDataService
{
    /// <summary>
    /// Holds the enum's default value until ClockIn or ClockOut first runs.
    /// </summary>
    private static DirectionStatus _DirectionStatus;

    public Task<Result<Double?>> GetBalanceAsync(CancellationToken cancellationToken) => ((Double?) 3.14).ToTaskResult();

    public Task<Result<ClockStatusEntity>> GetClockStatusAsync(CancellationToken cancellationToken) => new ClockStatusEntity { DirectionStatus = _DirectionStatus, Timestamp = DateTime.Now }.ToTaskResult();

    /// <summary>
    /// Time and comment are ignored, and each call returns a fresh GUID as the stamp id, which
    /// GetReportAsync does not read.
    /// </summary>
    public Task<Result<String>> ClockIn(TimeSpan? time, String comment, CancellationToken cancellationToken)
    {
        String stampId = Guid.NewGuid().ToString();
        _DirectionStatus = DirectionStatus.ClockedIn;
        return stampId.ToTaskResult();
    }

    public Task<Result<String>> ClockOut(TimeSpan? time, String comment, CancellationToken cancellationToken)
    {
        String stampId = Guid.NewGuid().ToString();
        _DirectionStatus = DirectionStatus.ClockedOut;
        return stampId.ToTaskResult();
    }

    public Task<Result<ActionReportEntity>> GetReportAsync(String stampId, CancellationToken cancellationToken) =>
        new ActionReportEntity { Status = ActionStatus.Success, CalculatedBalance = 2, CalculatedTodayBalance = 1 }.ToTaskResult();

    /// <summary>
    /// The range and paging arguments are ignored: the method always builds 30 days going back from
    /// today. Random is seeded with the current millisecond, so two calls in the same millisecond
    /// give the same history. Each offset lies in −45 to 44 minutes.
    /// </summary>
    public Task<Result<IEnumerable<FlexPeriodEntity>>> GetHistory(DateTime from, DateTime to, Int32 pageSize, Int32 page, CancellationToken cancellationToken)
    {
        DateTime today = DateTime.Today;
        List<FlexPeriodEntity> list = new();
        Random random = new(DateTime.Now.Millisecond);
        for (Int32 day = 0; day < 30; day++)
        {
            DateTime clockedIn = today.AddDays(-day).AddHours(8).AddMinutes(random.Next(-45, 45));
            DateTime clockedOut = today.AddDays(-day).AddHours(16).AddMinutes(random.Next(-45, 45));
            FlexPeriodEntity flexPeriod = CreateFlexPeriodEntity(clockedIn, clockedOut);
            list.Add(flexPeriod);
            // Next(0, 100) > 70 holds for 71 to 99, so about 29% of days get a second evening
            // period. The day's earned hours then move to that period: 8 h + 2 h − 7.5 = 2.5, and
            // the first period shows 0.
            if (random.Next(0, 100) > 70)
            {
                flexPeriod.EarnedHours = 0;
                clockedIn = today.AddDays(-day).AddHours(20).AddMinutes(random.Next(-45, 45));
                clockedOut = today.AddDays(-day).AddHours(22).AddMinutes(random.Next(-45, 45));
                FlexPeriodEntity flexPeriod2 = CreateFlexPeriodEntity(clockedIn, clockedOut);
                flexPeriod2.EarnedHours = flexPeriod2.WorkingHours + flexPeriod.WorkingHours - 7.5;
                list.Add(flexPeriod2);
            }
        }
        return list.AsEnumerable().ToTaskResult();
    }

    /// <summary>
    /// Earned hours are worked hours minus a 7.5-hour norm, so 07:30 to 16:15 gives 8.75 worked and
    /// 1.25 earned.
    /// </summary>
    private static FlexPeriodEntity CreateFlexPeriodEntity(DateTime clockedIn, DateTime clockedOut)
    {
        Double workingHours = clockedOut.Subtract(clockedIn).TotalHours;
        Double earnedHours = workingHours - 7.5;
        return new FlexPeriodEntity
        {
            Key = Guid.NewGuid().ToString(),
            ClockedIn = clockedIn,
            ClockedOut = clockedOut,
            WorkingHours = workingHours,
            EarnedHours = earnedHours
        };
    }
}
