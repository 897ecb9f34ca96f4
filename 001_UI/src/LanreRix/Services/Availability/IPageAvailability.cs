/*
 * Answers, for each of twelve page areas (calendar, available shifts, bank list, requests,
 * colleagues and others), whether that area is available, each through its own asynchronous check
 * that yields true or false.
 */
using System.Threading;
using System.Threading.Tasks;

namespace LanreRix.Services.Availability;

public interface IPageAvailability
{
    /// <summary>
    /// Every check takes an optional cancellation token; a caller that passes none gets the default
    /// token, which is never cancelled, so the check then runs to its end.
    /// </summary>
    Task<bool> CheckCalendarAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckAvailableShiftsAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckBankListAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckRequestsAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckColleaguesAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckCalloutRegistrationAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckAbsenceRequestAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckHourListAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckFlexAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckWorkbookAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckAvailabilityRegistrationAvailability(CancellationToken cancellationToken = default);

    Task<bool> CheckExtraRequestAvailability(CancellationToken cancellationToken = default);
}
