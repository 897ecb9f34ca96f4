/*
 * Lists available shifts between two dates and manages a YesPlease on one shift: read it, delete
 * it, confirm it with a comment, or update its comment. Every call returns a LanguageExt Result
 * around V1 entities that may be null.
 */
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.V1
{
    public interface IAvailableShiftsDataService
    {
        Task<Result<IEnumerable<AvailableShiftEntity>?>> GetAvailableShifts(DateTime start, DateTime end,
            CancellationToken cancellationToken);

        /// <summary>
        /// This call identifies the shift by key, whereas the delete, confirm and update calls
        /// below take a shift id.
        /// </summary>
        Task<Result<AvailableShiftEntity?>> GetYesPleaseAsync(string shiftKey,
            CancellationToken cancellationToken);

        Task<Result<AvailableShiftEntity?>> DeleteYesPlease(string shiftId,
            CancellationToken cancellationToken);

        Task<Result<AvailableShiftEntity?>> ConfirmYesPlease(string shiftId, string yesPleaseComment,
            CancellationToken cancellationToken);

        Task<Result<AvailableShiftEntity?>> UpdateYesPlease(string shiftId, string yesPleaseComment,
            CancellationToken cancellationToken);
    }
}
