/*
 * Lists the available shifts in a date range and manages a yes-please answer on one shift. It can
 * get or delete the answer, confirm it with a comment, or update it with a comment, and each of
 * these returns the affected shift or null. Every call except update identifies the shift by key;
 * update takes a shift id.
 */
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;

namespace Galbemex.Wfm.LanreRix.Logic.AvailableShifts;

public interface IAvailableShiftsService
{
    Task<IEnumerable<AvailableShiftEventModelBase>?> GetAvailableShiftsAsync(DateTime start, DateTime end, CancellationToken cancellationToken);

    Task<bool> IsAvailableShiftsAvailableAsync(CancellationToken cancellationToken);

    Task<AvailableShiftEventModelBase?> GetYesPleaseAsync(string shiftKey, CancellationToken cancellationToken);

    Task<AvailableShiftEventModelBase?> DeleteYesPleaseAsync(string shiftKey, CancellationToken cancellationToken);

    Task<AvailableShiftEventModelBase?> ConfirmYesPleaseAsync(string shiftKey, string yesPleaseComment, CancellationToken cancellationToken);

    Task<AvailableShiftEventModelBase?> UpdateYesPleaseAsync(string shiftId, string yesPleaseComment, CancellationToken cancellationToken);
}
