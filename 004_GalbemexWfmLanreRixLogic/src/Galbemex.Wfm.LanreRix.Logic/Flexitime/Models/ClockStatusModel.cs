/*
 * Provides a read-only view over a ClockStatusEntity. The constructor stores the entity as given,
 * and both properties read it on every access.
 */
using System;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Flexitime.Models
{
	public sealed class ClockStatusModel
	{
		private readonly ClockStatusEntity _Entity;

		public ClockStatusModel(ClockStatusEntity entity)
		{
			_Entity = entity;
		}

		public DirectionStatus DirectionStatusEntity => _Entity.DirectionStatus;
		public DateTime? Timestamp => _Entity.Timestamp;
	}
}
