/*
 * Covers extra requests: it looks up departments and, per department code, the overtime codes,
 * shift categories, shift codes and projects, then creates, edits, reads and deletes one request
 * by its key. Create and edit take the same fields, and edit adds the request key in front of
 * them.
 */
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Extra;

public interface IExtraService
{
	Task<IEnumerable<ExtraDepartmentModel>> GetExtraDepartmentsAsync(CancellationToken cancellationToken);

	Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraOvertimeCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken);

	Task<IEnumerable<ExtraShiftCategoryModel>> GetExtraShiftCategoriesAsync(string departmentCode, string shiftCategoryKey, CancellationToken cancellationToken);

	Task<IEnumerable<ExtraShiftCodeModel>> GetExtraShiftCodesAsync(string departmentCode, string shiftCodeKey, CancellationToken cancellationToken);

	/// <summary>
	/// Projects come back in the overtime code model, filtered by department code and overtime code
	/// key.
	/// </summary>
	Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraProjectsAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken);

	Task<bool> IsExtraAvailable(CancellationToken cancellationToken);

	/// <summary>
	/// Start and end times, pause start and pause hours are nullable and may be left out, while
	/// compandingHours is always given.
	/// </summary>
	Task<ExtraRequestModel> CreateExtraRequestAsync(string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken);

	Task<ExtraRequestModel> EditExtraRequestAsync(string key, string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken);

	Task<bool> DeleteExtraRequestAsync(string key, CancellationToken cancellationToken);

	Task<ExtraRequestModel> GetExtraRequestAsync(string key, CancellationToken cancellationToken);
}
