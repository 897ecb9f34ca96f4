/*
 * Shape of one availability record for a date: type, status, a contacted flag and per-category
 * details.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;

public sealed class AvailabilityEntity
{
	public DateTime Date { get; set; }
	public string Type { get; set; }
	public string Status { get; set; }
	public bool IsContacted { get; set; }
	public List<AvailibilityCategoryEntity> PerCategory { get; set; }
}
