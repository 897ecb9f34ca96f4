/*
 * Shows a yes please already given for an available shift and lets the user change its comment or
 * withdraw it; both actions call the domain model with the shift's key and pass the returned shift
 * to CompleteAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.YesPlease.DomainModels;
using Galbemex.Wfm.Mvvm.Interfaces;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.YesPlease.ViewModels;

/// <summary>
///     A yes please given to a vacant shift: its comment can be updated, or the yes please withdrawn.
/// </summary>
public sealed class YesPleaseRequestDetailsViewModel : YesPleaseRequestViewModelBase
{
	private readonly IProperty<string?> _Comment;

	public YesPleaseRequestDetailsViewModel(
		IOwnerContext ownerContext,
		YesPleaseDomainModel yesPleaseDomainModel,
		AvailableShiftEventViewModel availableShift,
		Action<IEnumerable<CalendarEventOperation>> performedOperations)
		: base(ownerContext, yesPleaseDomainModel, availableShift, performedOperations)
	{
		// Starts from the shift's stored comment, so the editor opens with the text given earlier.
		_Comment = Property<string?>("Comment", availableShift.YesPleaseComment);
		UpdateRequestCommand = Command("UpdateRequestCommand", UpdateRequestAsync, () => !IsWorking);
		// Update and delete share the guard, so neither can start while IsWorking is true.
		DeleteRequestCommand = Command("DeleteRequestCommand", DeleteRequestAsync, () => !IsWorking);
	}

	public ICommand UpdateRequestCommand { get; }
	public ICommand DeleteRequestCommand { get; }

	public string? Comment
	{
		get => _Comment.Value;
		set => _Comment.Value = value;
	}

	private async void UpdateRequestAsync()
	{
		await ProgressScopeAsync(async () =>
		{
			// An emptied comment is sent as an empty string.
			var shift = await _DomainModel.UpdateYesPleaseRequest(AvailableShift.UniqueKey.Key, Comment ?? string.Empty, CancellationToken.None);
			await CompleteAsync(shift);
		});
	}

	private async void DeleteRequestAsync()
	{
		await ProgressScopeAsync(async () =>
		{
			// Withdrawing needs only the shift's key; the edited comment is not sent.
			var shift = await _DomainModel.DeleteYesPleaseRequest(AvailableShift.UniqueKey.Key, CancellationToken.None);
			await CompleteAsync(shift);
		});
	}
}
