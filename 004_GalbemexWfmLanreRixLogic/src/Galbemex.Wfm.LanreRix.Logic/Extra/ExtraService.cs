/*
 * Acts as an IExtraService that holds no service of its own: each public method awaits the
 * injected factory for an IExtraService and forwards its arguments and cancellation token
 * unchanged. Because Create runs on every call, nothing is cached between calls. When the factory
 * yields null, list queries return an empty array, single-request queries and create/edit return
 * null, and the boolean checks return false, so a missing service never raises an exception here.
 */
using Galbemex.Wfm.LanreRix.Logic.Extra.Factories;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Extra;

public sealed class ExtraService : IExtraService
{
	/// <summary>
	/// The only state. It is set once in the constructor and is never null afterwards.
	/// </summary>
	private readonly IExtraServiceFactory _ExtraServiceFactory;

	public ExtraService(IExtraServiceFactory extraServiceFactory)
	{
		// Fails at construction rather than on the first call, since every method dereferences the
		// factory.
		this._ExtraServiceFactory = extraServiceFactory ?? throw new ArgumentNullException(nameof(extraServiceFactory));
	}

	public async Task<IEnumerable<ExtraDepartmentModel>> GetExtraDepartmentsAsync(CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		// A null from the factory is treated as "no service", not as an error. Returning an empty
		// array lets callers enumerate the result without a null check.
		if (extraService == null)
		{
			return Array.Empty<ExtraDepartmentModel>();
		}
		return await extraService.GetExtraDepartmentsAsync(cancellationToken);
	}

	public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraOvertimeCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return Array.Empty<ExtraOvertimeCodeModel>();
		}
		return await extraService.GetExtraOvertimeCodesAsync(departmentCode, overtimeCodeKey, cancellationToken);
	}

	public async Task<IEnumerable<ExtraShiftCategoryModel>> GetExtraShiftCategoriesAsync(string departmentCode, string shiftCategoryKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return Array.Empty<ExtraShiftCategoryModel>();
		}
		return await extraService.GetExtraShiftCategoriesAsync(departmentCode, shiftCategoryKey, cancellationToken);
	}

	public async Task<IEnumerable<ExtraShiftCodeModel>> GetExtraShiftCodesAsync(string departmentCode, string shiftCodeKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return Array.Empty<ExtraShiftCodeModel>();
		}
		return await extraService.GetExtraShiftCodesAsync(departmentCode, shiftCodeKey, cancellationToken);
	}

	public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraProjectsAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return Array.Empty<ExtraOvertimeCodeModel>();
		}
		return await extraService.GetExtraProjectsAsync(departmentCode, overtimeCodeKey, cancellationToken);
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so the inner IsExtraAvailable is awaited only when the
	/// factory returned a service. A null service gives false.
	/// </summary>
	public async Task<bool> IsExtraAvailable(CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		return extraService != null && (await extraService.IsExtraAvailable(cancellationToken));
	}

	public async Task<ExtraRequestModel> CreateExtraRequestAsync(string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		// Unlike the list methods, a missing service here yields null, so callers must check the
		// result before reading the request.
		if (extraService == null)
		{
			return null;
		}
		// All thirteen arguments are passed in the same order, with no validation or defaults
		// applied here. Null times and pause hours reach the inner service as null.
		return await extraService.CreateExtraRequestAsync(departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);
	}

	public async Task<ExtraRequestModel> EditExtraRequestAsync(string key, string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return null;
		}
		return await extraService.EditExtraRequestAsync(key, departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);
	}

	public async Task<bool> DeleteExtraRequestAsync(string key, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		// False covers both a missing service and an inner delete that returned false, so callers
		// cannot tell which one occurred.
		return extraService != null && (await extraService.DeleteExtraRequestAsync(key, cancellationToken));
	}

	public async Task<ExtraRequestModel> GetExtraRequestAsync(string key, CancellationToken cancellationToken)
	{
		IExtraService extraService = await this._ExtraServiceFactory.Create(cancellationToken);
		if (extraService == null)
		{
			return null;
		}
		// The key is passed as given, and whatever the inner service returns, including null,
		// comes back unchanged.
		return await extraService.GetExtraRequestAsync(key, cancellationToken);
	}
}
