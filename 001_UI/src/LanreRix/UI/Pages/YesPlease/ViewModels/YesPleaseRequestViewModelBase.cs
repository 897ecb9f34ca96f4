/*
 * Base for pages that act on one available shift. It shows the shift's subtitle, start, end,
 * location and remark, and lets subclasses report a yes-please result back to the calendar. The
 * shift and remark are held as properties, and the other values are computed from the shift given
 * at construction. A subclass calls the domain model and then passes the returned event to
 * CompleteAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.YesPlease.DomainModels;
using Galbemex.Wfm.Mvvm.Interfaces;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.YesPlease.ViewModels;

public abstract class YesPleaseRequestViewModelBase : AppPageViewModel
{
	private readonly IProperty<AvailableShiftEventViewModel> _AvailableShift;
	private readonly IReadableProperty<string> _InfoWidgetSubTitle;
	private readonly IReadableProperty<DateTime> _Start;
	private readonly IReadableProperty<DateTime> _End;
	private readonly IReadableProperty<string> _Location;
	private readonly IProperty<string> _Remark;

	protected readonly YesPleaseDomainModel _DomainModel;

	protected YesPleaseRequestViewModelBase(
		IOwnerContext ownerContext,
		YesPleaseDomainModel yesPleaseDomainModel,
		AvailableShiftEventViewModel availableShift,
		Action<IEnumerable<CalendarEventOperation>> performedOperations)
		: base(ownerContext)
	{
		// No null check here; CompleteAsync invokes the callback only when it is present.
		PerformedOperations = performedOperations;
		_DomainModel = yesPleaseDomainModel ?? throw new ArgumentNullException(nameof(yesPleaseDomainModel));
		_AvailableShift = Property("AvailableShift", availableShift);
		// These computed values read the constructor's availableShift parameter, not the
		// AvailableShift property, so they stay tied to that object.
		_InfoWidgetSubTitle = Computed("InfoWidgetSubTitle", () => availableShift.InfoWidgetSubTitle);
		_Start = Computed("Start", () => availableShift.Start);
		_End = Computed("End", () => availableShift.End);
		_Location = Computed("Location", () => availableShift.Location);
		// Remark starts from the shift's remark at construction and is a separate property from
		// then on.
		_Remark = Property("Remark", availableShift.Remark);
	}

	protected Action<IEnumerable<CalendarEventOperation>> PerformedOperations { get; }

	public AvailableShiftEventViewModel AvailableShift => _AvailableShift.Value;
	public string InfoWidgetSubTitle => _InfoWidgetSubTitle.Value;
	public DateTime Start => _Start.Value;
	public DateTime End => _End.Value;
	public string Location => _Location.Value;
	public string Remark => _Remark.Value;
	/// <summary>
	/// True for any remark that is neither null nor empty, so a whitespace-only remark still
	/// counts.
	/// </summary>
	public bool HasRemark => !string.IsNullOrEmpty(_Remark.Value);

	/// <summary>
	///     Tells the calendar of the shift as the server answered it and goes back; without an answer the page stays.
	/// </summary>
	protected async Task CompleteAsync(AvailableShiftEventModelBase? shift)
	{
		if (shift is not null)
		{
			// The callback gets a list holding a single Update operation built from the server's
			// event. When no callback was given, navigation still happens.
			PerformedOperations?.Invoke([CalendarEventOperation.Update(shift)]);
			await Shell.Current.GoBackAsync();
		}
	}
}
