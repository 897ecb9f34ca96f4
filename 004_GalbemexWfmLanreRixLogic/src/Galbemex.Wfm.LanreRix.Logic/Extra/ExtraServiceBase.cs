/*
 * Exposes read and write operations on departments, overtime codes, shift categories, shift codes,
 * projects and extra requests as model objects, while a subclass supplies the data access. Each
 * public method awaits one protected abstract Internal* method, which returns a LanguageExt Result
 * of entities. It then hands that Result to the inherited HandleResult together with a mapping
 * lambda that runs one of the injected model factories, and a fallback value that is an empty
 * array, null or false. The five factories are set once in the constructor and shared read-only by
 * every call.
 */
using LanguageExt;
using LanguageExt.Common;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Extra;

/// <summary>
/// Subclasses implement only the Internal* members. The public methods here stay the same across
/// subclasses and handle the conversion from entities to models.
/// </summary>
public abstract class ExtraServiceBase : RestServiceBase
{
	/// <summary>
	/// Each factory converts a sequence of entities into a sequence of models, and the public
	/// methods map results only through these fields. The overtime code factory also serves project
	/// lookups.
	/// </summary>
	private readonly IModelFactory<ExtraDepartmentEntity, ExtraDepartmentModel> _ExtraDepartmentModelFactory;
	private readonly IModelFactory<ExtraOvertimeCodeEntity, ExtraOvertimeCodeModel> _ExtraOvertimeCodeModelFactory;
	private readonly IModelFactory<ExtraShiftCategoryEntity, ExtraShiftCategoryModel> _ExtraShiftCategoryModelFactory;
	private readonly IModelFactory<ExtraShiftCodeEntity, ExtraShiftCodeModel> _ExtraShiftCodeModelFactory;
	private readonly IModelFactory<ExtraRequestEntity, ExtraRequestModel> _ExtraRequestModelFactory;
	/// <summary>
	/// Each hook reports its outcome as a Result rather than a plain value, so that HandleResult
	/// can choose between the mapped value and the fallback.
	/// </summary>
	protected abstract Task<Result<bool>> InternalDeleteExtraRequestAsync(string key, CancellationToken cancellationToken);
	protected abstract Task<Result<IEnumerable<ExtraDepartmentEntity>>> InternalGetExtraDepartmentsAsync(CancellationToken cancellationToken);
	protected abstract Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> InternalGetExtraOvertimeCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken);
	protected abstract Task<Result<IEnumerable<ExtraShiftCategoryEntity>>> InternalGetExtraShiftCategoriesAsync(string departmentCode, string shiftCategoryKey, CancellationToken cancellationToken);
	protected abstract Task<Result<IEnumerable<ExtraShiftCodeEntity>>> InternalGetExtraShiftCodesAsync(string departmentCode, string shiftCodeKey, CancellationToken cancellationToken);
	/// <summary>
	/// Create and edit take the same thirteen request values, with edit adding a leading key. The
	/// public wrappers forward these values unchanged and in the same order.
	/// </summary>
	protected abstract Task<Result<ExtraRequestEntity>> InternalCreateExtraRequest(string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken);
	protected abstract Task<Result<ExtraRequestEntity>> InternalEditExtraRequest(string key, string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken);
	/// <summary>
	/// Projects come back as overtime code entities, so GetExtraProjectsAsync maps them with the
	/// overtime code factory.
	/// </summary>
	protected abstract Task<Result<IEnumerable<ExtraOvertimeCodeEntity>>> InternalGetExtraProjectsAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken);
	protected abstract Task<Result<ExtraRequestEntity>> InternalGetExtraRequestAsync(string key, CancellationToken cancellationToken);

	/// <summary>
	/// Factories are checked in parameter order, and the first null one throws an
	/// ArgumentNullException naming that parameter.
	/// </summary>
	protected ExtraServiceBase(
		IModelFactory<ExtraDepartmentEntity, ExtraDepartmentModel> extraDepartmentModelFactory,
		IModelFactory<ExtraOvertimeCodeEntity, ExtraOvertimeCodeModel> extraOvertimeCodeModelFactory,
		IModelFactory<ExtraShiftCategoryEntity, ExtraShiftCategoryModel> extraShiftCategoryModelFactory,
		IModelFactory<ExtraShiftCodeEntity, ExtraShiftCodeModel> extraShiftCodeModelFactory,
		IModelFactory<ExtraRequestEntity, ExtraRequestModel> extraRequestModelFactory)
	{
		this._ExtraDepartmentModelFactory = extraDepartmentModelFactory ?? throw new ArgumentNullException(nameof(extraDepartmentModelFactory));
		this._ExtraOvertimeCodeModelFactory = extraOvertimeCodeModelFactory ?? throw new ArgumentNullException(nameof(extraOvertimeCodeModelFactory));
		this._ExtraShiftCategoryModelFactory = extraShiftCategoryModelFactory ?? throw new ArgumentNullException(nameof(extraShiftCategoryModelFactory));
		this._ExtraShiftCodeModelFactory = extraShiftCodeModelFactory ?? throw new ArgumentNullException(nameof(extraShiftCodeModelFactory));
		this._ExtraRequestModelFactory = extraRequestModelFactory ?? throw new ArgumentNullException(nameof(extraRequestModelFactory));
	}

	public async Task<IEnumerable<ExtraDepartmentModel>> GetExtraDepartmentsAsync(CancellationToken cancellationToken)
	{
		Result<IEnumerable<ExtraDepartmentEntity>> result = await this.InternalGetExtraDepartmentsAsync(cancellationToken);
		// A successful result carrying a null sequence is turned into an empty array before
		// mapping, so the factory never receives null here. The last argument is the empty
		// fallback handed to HandleResult.
		return this.HandleResult(result, (IEnumerable<ExtraDepartmentEntity> entities) => this._ExtraDepartmentModelFactory.CreateModels(entities ?? Array.Empty<ExtraDepartmentEntity>()), Array.Empty<ExtraDepartmentModel>());
	}

	public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraOvertimeCodesAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
	{
		Result<IEnumerable<ExtraOvertimeCodeEntity>> result = await this.InternalGetExtraOvertimeCodesAsync(departmentCode, overtimeCodeKey, cancellationToken);
		// This applies the same null-to-empty guard as the departments method, with the overtime
		// code factory doing the mapping.
		return this.HandleResult(result, (IEnumerable<ExtraOvertimeCodeEntity> entities) => this._ExtraOvertimeCodeModelFactory.CreateModels(entities ?? Array.Empty<ExtraOvertimeCodeEntity>()), Array.Empty<ExtraOvertimeCodeModel>());
	}

	public async Task<IEnumerable<ExtraShiftCategoryModel>> GetExtraShiftCategoriesAsync(string departmentCode, string shiftCategoryKey, CancellationToken cancellationToken)
	{
		Result<IEnumerable<ExtraShiftCategoryEntity>> result = await this.InternalGetExtraShiftCategoriesAsync(departmentCode, shiftCategoryKey, cancellationToken);
		// Unlike the departments and overtime code methods, this one passes the entity sequence to
		// the factory as it is, without substituting an empty array.
		return this.HandleResult(result, (IEnumerable<ExtraShiftCategoryEntity> entities) => this._ExtraShiftCategoryModelFactory.CreateModels(entities), Array.Empty<ExtraShiftCategoryModel>());
	}

	public async Task<IEnumerable<ExtraShiftCodeModel>> GetExtraShiftCodesAsync(string departmentCode, string shiftCodeKey, CancellationToken cancellationToken)
	{
		Result<IEnumerable<ExtraShiftCodeEntity>> result = await this.InternalGetExtraShiftCodesAsync(departmentCode, shiftCodeKey, cancellationToken);
		// The shift code entities go straight to the factory, with an empty model array as the
		// fallback.
		return this.HandleResult(result, (IEnumerable<ExtraShiftCodeEntity> e) => this._ExtraShiftCodeModelFactory.CreateModels(e), Array.Empty<ExtraShiftCodeModel>());
	}

	public async Task<IEnumerable<ExtraOvertimeCodeModel>> GetExtraProjectsAsync(string departmentCode, string overtimeCodeKey, CancellationToken cancellationToken)
	{
		Result<IEnumerable<ExtraOvertimeCodeEntity>> result = await this.InternalGetExtraProjectsAsync(departmentCode, overtimeCodeKey, cancellationToken);
		// Project entities share their type with overtime codes, so the overtime code factory
		// turns them into ExtraOvertimeCodeModel instances.
		return this.HandleResult(result, (IEnumerable<ExtraOvertimeCodeEntity> e) => this._ExtraOvertimeCodeModelFactory.CreateModels(e), Array.Empty<ExtraOvertimeCodeModel>());
	}

	public async Task<ExtraRequestModel> CreateExtraRequestAsync(string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken)
	{
		Result<ExtraRequestEntity> result = await this.InternalCreateExtraRequest(departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);
		// The factory works on sequences, so the single entity is wrapped in a one-element array
		// and the first model is taken back. For example, entity E becomes new[] { E }, then
		// CreateModels yields [M], and FirstOrDefault returns M. If the factory yields nothing,
		// the result is null, and null is also the fallback.
		return this.HandleResult(result, (ExtraRequestEntity entity) => Enumerable.FirstOrDefault<ExtraRequestModel>(this._ExtraRequestModelFactory.CreateModels(new[] { entity })), null);
	}

	public async Task<ExtraRequestModel> EditExtraRequestAsync(string key, string departmentCode, string overtimeCodeKey, DateTime date, string shiftCodeKey, DateTime? fromTime, DateTime? toTime, DateTime? pauseFromTime, double? pauseHours, string shiftCategoryKey, string comment, double compandingHours, string projectKey, CancellationToken cancellationToken)
	{
		Result<ExtraRequestEntity> result = await this.InternalEditExtraRequest(key, departmentCode, overtimeCodeKey, date, shiftCodeKey, fromTime, toTime, pauseFromTime, pauseHours, shiftCategoryKey, comment, compandingHours, projectKey, cancellationToken);
		// The key selects the request being edited. The returned entity is mapped to a single
		// model through the same one-element-array round trip used by create.
		return this.HandleResult(result, (ExtraRequestEntity entity) => Enumerable.FirstOrDefault<ExtraRequestModel>(this._ExtraRequestModelFactory.CreateModels(new[] { entity })), null);
	}

	public async Task<bool> DeleteExtraRequestAsync(string key, CancellationToken cancellationToken)
	{
		Result<bool> result = await this.InternalDeleteExtraRequestAsync(key, cancellationToken);
		// This uses the HandleResult overload without a mapper, because the bool outcome needs no
		// conversion. The fallback value is false.
		return this.HandleResult(result, false);
	}

	public async Task<ExtraRequestModel> GetExtraRequestAsync(string key, CancellationToken cancellationToken)
	{
		Result<ExtraRequestEntity> result = await this.InternalGetExtraRequestAsync(key, cancellationToken);
		// A fetched request is mapped exactly like created and edited ones, and null is the
		// fallback.
		return this.HandleResult(result, (ExtraRequestEntity entity) => Enumerable.FirstOrDefault<ExtraRequestModel>(this._ExtraRequestModelFactory.CreateModels(new[] { entity })), null);
	}

	public Task<bool> IsExtraAvailable(CancellationToken cancellationToken)
	{
		// This returns an already completed task holding true. It calls no Internal* member and
		// does not read the cancellation token.
		return Task.FromResult(true);
	}
}
