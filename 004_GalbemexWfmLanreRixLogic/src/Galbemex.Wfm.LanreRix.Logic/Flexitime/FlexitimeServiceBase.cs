/*
 * Defines the shared flow of the flexitime service. Each public method awaits an abstract Internal
 * hook, which a subclass fills from its data service, and then passes the returned Result to
 * HandleResult from RestServiceBase. Methods that return models also give HandleResult a mapping
 * lambda that converts the entity through the matching model factory. The three factories are set
 * at construction and only read afterwards. The availability checks never consult a subclass.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Common;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime
{
	public abstract class FlexitimeServiceBase : RestServiceBase
	{
		private readonly IModelFactory<ClockStatusEntity, ClockStatusModel> _ClockStatusModelFactory;
		private readonly IModelFactory<ActionReportEntity, ActionReportModel> _ActionReportModelFactory;
		private readonly IModelFactory<FlexPeriodEntity, FlexPeriodModel> _FlexPeriodModelFactory;

		/// <summary>
		/// A null factory throws ArgumentNullException, checked in parameter order, so a missing
		/// clock status factory is reported before the other two.
		/// </summary>
		protected FlexitimeServiceBase(IModelFactory<ClockStatusEntity, ClockStatusModel> modelFactory, IModelFactory<ActionReportEntity, ActionReportModel> actionReportModelFactory, IModelFactory<FlexPeriodEntity, FlexPeriodModel> flexPeriodModelFactory)
		{
			_ClockStatusModelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
			_ActionReportModelFactory = actionReportModelFactory ?? throw new ArgumentNullException(nameof(actionReportModelFactory));
			_FlexPeriodModelFactory = flexPeriodModelFactory ?? throw new ArgumentNullException(nameof(flexPeriodModelFactory));
		}

		protected abstract Task<LanguageExt.Common.Result<double?>> InternalGetBalanceAsync(CancellationToken cancellationToken);

		public async Task<double?> GetBalanceAsync(CancellationToken cancellationToken)
		{
			var result = await InternalGetBalanceAsync(cancellationToken);

			// No mapping is passed here: the double? from the hook goes to HandleResult as it is,
			// with null as the last argument.
			return HandleResult(result, null);
		}

		protected abstract Task<LanguageExt.Common.Result<ClockStatusEntity>> InternalGetClockStatusAsync(CancellationToken cancellationToken);

		public async Task<ClockStatusModel> GetClockStatusAsync(CancellationToken cancellationToken)
		{
			var result = await InternalGetClockStatusAsync(cancellationToken);

			// The lambda uses the single-entity CreateModel extension, which yields null when the
			// factory produces no model.
			return HandleResult(result, entity =>
			{
				return _ClockStatusModelFactory.CreateModel(entity);
			}, null);
		}

		protected abstract Task<LanguageExt.Common.Result<string>> InternalClockIn(TimeSpan? time, string comment, CancellationToken cancellationToken);

		public async Task<string> ClockIn(TimeSpan? time, string comment, CancellationToken cancellationToken)
		{
			var result = await InternalClockIn(time, comment, cancellationToken);

			return HandleResult(result, null);
		}

		protected abstract Task<LanguageExt.Common.Result<string>> InternalClockOut(TimeSpan? time, string comment, CancellationToken cancellationToken);

		public async Task<string> ClockOut(TimeSpan? time, string comment, CancellationToken cancellationToken)
		{
			var result = await InternalClockOut(time, comment, cancellationToken);

			return HandleResult(result, null);
		}

		protected abstract Task<LanguageExt.Common.Result<ActionReportEntity>> InternalGetReportAsync(string stampId, CancellationToken cancellationToken);

		public async Task<ActionReportModel> GetReportAsync(string stampId, CancellationToken cancellationToken)
		{
			var result = await InternalGetReportAsync(stampId, cancellationToken);

			return HandleResult(result, entity =>
			{
				return _ActionReportModelFactory.CreateModel(entity);
			}, null);
		}

		/// <summary>
		/// Both availability checks complete synchronously with true for every subclass, without
		/// calling any hook or data service.
		/// </summary>
		public Task<bool> IsFlexAvailable(CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

		public Task<bool> IsFlexHistoryAvailable(CancellationToken cancellationToken)
		{
			return Task.FromResult(true);
		}

		protected abstract Task<LanguageExt.Common.Result<IEnumerable<FlexPeriodEntity>>> InternalGetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken);

		public async Task<IEnumerable<FlexPeriodModel>> GetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken)
		{
			// An exception thrown by the hook propagates out of this await, so HandleResult is
			// skipped.
			var result = await InternalGetHistory(from, to, pageSize, page, cancellationToken);

			// Here the last argument is an empty collection where the other methods pass null.
			// With FlexPeriodModelFactory, the mapped sequence is a deferred Select, so models are
			// built only when the caller enumerates it.
			return HandleResult(result, entities =>
			{
				return _FlexPeriodModelFactory.CreateModels(entities);
			}, []);
		}
	}
}
