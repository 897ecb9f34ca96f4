/*
 * Serves availability from a fixed in-memory table keyed by day of month, so the same pattern
 * repeats each month. GetAvailabilities walks a date range and expands the table into entities,
 * with CreateEntity copying a row's type and status onto the walked date.
 * RegisterAvailabilityAsync accepts registrations without storing them.
 */
using LanguageExt.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;
using V1 = Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.V1;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.Demo;

public sealed class AvailabilityDataService : IAvailabilityDataService, V1.IAvailabilityDataService
{
	private const string _TypeDay = "day";
	private const string _TypeEvening = "evening";
	private const string _TypeNight = "night";
	private const string _StatusAvailable = "Available";
	private const string _StatusUnavailable = "Unavailable";

	public Task<Result<IEnumerable<AvailabilityEntity>>> GetAvailabilities(DateTime fromDate, DateTime toDate, CancellationToken cancellationToken)
	{
		// Grouping by Day lets each walked date fetch its rows by day of month. A day with no rows
		// yields an empty group rather than an error, and the day 31 rows only match in months
		// that have a 31st.
		var availabilities = GetAvailabilities().ToLookup(p => p.Day);
		var dateStatuses = new List<AvailabilityEntity>();
		var day = fromDate;
		// toDate is exclusive, and fromDate keeps its time of day. For example, fromDate the 1st
		// at 00:00 and toDate the 3rd covers the 1st (day and evening rows) and the 2nd (evening
		// row), giving three entities. A fromDate at or after toDate gives an empty list.
		while (day < toDate)
		{
			// AddRange consumes the Select at once, so the lambda reads day before the next line
			// advances it.
			dateStatuses.AddRange(availabilities[day.Day].Select(p => CreateEntity(day, p)));
			day = day.AddDays(1);
		}

		return dateStatuses.AsEnumerable().ToTaskResult();
	}

	private IEnumerable<Availability> GetAvailabilities()
	{
		yield return new Availability(1, _TypeDay, _StatusAvailable);
		yield return new Availability(1, _TypeEvening, _StatusAvailable);
		yield return new Availability(2, _TypeEvening, _StatusUnavailable);
		yield return new Availability(3, _TypeNight, _StatusUnavailable);
		yield return new Availability(5, _TypeDay, _StatusUnavailable);
		yield return new Availability(8, _TypeNight, _StatusUnavailable);
		yield return new Availability(10, _TypeDay, _StatusUnavailable);
		yield return new Availability(11, _TypeEvening, _StatusUnavailable);
		yield return new Availability(11, _TypeNight, _StatusUnavailable);
		yield return new Availability(13, _TypeNight, _StatusAvailable);
		yield return new Availability(15, _TypeDay, _StatusUnavailable);
		yield return new Availability(20, _TypeDay, _StatusAvailable);
		yield return new Availability(21, _TypeEvening, _StatusUnavailable);
		yield return new Availability(23, _TypeNight, _StatusUnavailable);
		yield return new Availability(25, _TypeDay, _StatusUnavailable);
		yield return new Availability(30, _TypeDay, _StatusAvailable);
		yield return new Availability(31, _TypeEvening, _StatusUnavailable);
		yield return new Availability(31, _TypeNight, _StatusUnavailable);
	}

	private AvailabilityEntity CreateEntity(DateTime date, Availability availability)
	{
		return new AvailabilityEntity
		{
			Date = date,
			Type = availability.Type,
			Status = availability.Status
		};
	}

	private class Availability
	{
		public Availability(int day, string type, string status)
		{
			Day = day;
			Type = type;
			Status = status;
		}

		public int Day { get; }
		public string Type { get; }
		public string Status { get; }
	}

	/// <summary>
	/// Completes at once and keeps nothing, so later reads never reflect these registrations.
	/// </summary>
	public Task RegisterAvailabilityAsync(IEnumerable<AvailabilityRequestEntity> availabilityRegistrations)
	{
		return Task.CompletedTask;
	}
}
