/*
 * Supplies the V1 backend for the flexitime service. Balance, clock status, clock in and out, and
 * action reports are forwarded to the V1 IFlexitimeDataService, and its tasks are returned
 * unchanged for FlexitimeServiceBase to await and map. History differs: its hook throws instead of
 * calling the data service.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.V1;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.V1
{
	public sealed class FlexitimeService : FlexitimeServiceBase, IFlexitimeService
	{
		private readonly IFlexitimeDataService _DataService;

		/// <summary>
		/// The factories go to the base constructor and are null-checked there, before dataService
		/// is checked here.
		/// </summary>
		public FlexitimeService(IFlexitimeDataService dataService, IModelFactory<ClockStatusEntity, ClockStatusModel> modelFactory, IModelFactory<ActionReportEntity, ActionReportModel> actionReportModelFactory, IModelFactory<FlexPeriodEntity, FlexPeriodModel> flexPeriodModelFactory) : base(modelFactory, actionReportModelFactory, flexPeriodModelFactory)
		{
			_DataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
		}

		protected override Task<LanguageExt.Common.Result<double?>> InternalGetBalanceAsync(CancellationToken cancellationToken)
		{
			// Returned without await, so the base method sees the data service's task and Result
			// directly.
			return _DataService.GetBalanceAsync(cancellationToken);
		}

		protected override Task<LanguageExt.Common.Result<ClockStatusEntity>> InternalGetClockStatusAsync(CancellationToken cancellationToken)
		{
			return _DataService.GetClockStatusAsync(cancellationToken);
		}

		protected override Task<LanguageExt.Common.Result<string>> InternalClockIn(TimeSpan? time, string comment, CancellationToken cancellationToken)
		{
			return _DataService.ClockIn(time, comment, cancellationToken);
		}

		protected override Task<LanguageExt.Common.Result<string>> InternalClockOut(TimeSpan? time, string comment, CancellationToken cancellationToken)
		{
			return _DataService.ClockOut(time, comment, cancellationToken);
		}

		protected override Task<LanguageExt.Common.Result<ActionReportEntity>> InternalGetReportAsync(string stampId, CancellationToken cancellationToken)
		{
			return _DataService.GetReportAsync(stampId, cancellationToken);
		}

		protected override Task<LanguageExt.Common.Result<IEnumerable<FlexPeriodEntity>>> InternalGetHistory(DateTime from, DateTime to, int pageSize, int page, CancellationToken cancellationToken)
		{
			// This throws as soon as the hook is called. Because FlexitimeServiceBase.GetHistory
			// calls the hook inside an async method, callers see the NotSupportedException when
			// they await GetHistory, and HandleResult is never reached.
			throw new NotSupportedException();
		}
	}
}
