/*
 * Provides a read-only view over one FlexPeriodEntity, as FlexPeriodModelFactory produces it for
 * each history entry. Every property forwards to the entity at access time.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.Models
{
	public sealed class FlexPeriodModel
	{
		private readonly FlexPeriodEntity _Entity;

		public FlexPeriodModel(FlexPeriodEntity entity)
		{
			// Because FlexPeriodModelFactory uses a deferred Select, a null entity throws here
			// while the history is being enumerated, not when CreateModels returns.
			_Entity = entity ?? throw new ArgumentNullException(nameof(entity));
		}

		public string Key => _Entity.Key;
		public DateTime ClockedIn => _Entity.ClockedIn;
		public DateTime ClockedOut => _Entity.ClockedOut;
		public string ClockedInStatus => _Entity.ClockedInStatus;
		public string ClockedOutStatus => _Entity.ClockedOutStatus;
		public double ClockedHours => _Entity.ClockedHours;
		public double WorkingHours => _Entity.WorkingHours;
		public double EarnedHours => _Entity.EarnedHours;
		public double UnhandledHours => _Entity.UnhandledHours;
		public double MissingHours => _Entity.MissingHours;
		public double RegisteredExtraHours => _Entity.RegisteredExtraHours;
		public double RegisteredAbsenceHours => _Entity.RegisteredAbsenceHours;
	}
}
