/*
 * Provides a read-only view over an ActionReportEntity. A null entity is rejected up front, and
 * each property reads the entity's value at access time rather than holding a copy.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.Models
{
	public sealed class ActionReportModel
	{
		private readonly ActionReportEntity _Entity;

		public ActionReportModel(ActionReportEntity entity)
		{
			_Entity = entity ?? throw new ArgumentNullException(nameof(entity));
		}

		public ActionStatus Status => _Entity.Status;
		public string? ErrorCode => _Entity.ErrorCode;
		public double? CalculatedBalance => _Entity.CalculatedBalance;
		public double? CalculatedTodayBalance => _Entity.CalculatedTodayBalance;
	}
}
