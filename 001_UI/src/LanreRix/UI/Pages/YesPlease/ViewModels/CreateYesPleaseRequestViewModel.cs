/*
 * Lets the user send a yes please for an available shift, with an optional comment, and hands the
 * result of the request to the base class through CompleteAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LanreRix.ExtensionMethods;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.YesPlease.DomainModels;
using Galbemex.Wfm.Mvvm.Interfaces;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.YesPlease.ViewModels;

/// <summary>
///     Says yes please to a vacant shift, with a comment.
/// </summary>
public sealed class CreateYesPleaseRequestViewModel : YesPleaseRequestViewModelBase
{
	private readonly IProperty<string?> _Comment;

	public CreateYesPleaseRequestViewModel(
		IOwnerContext ownerContext,
		YesPleaseDomainModel yesPleaseDomainModel,
		AvailableShiftEventViewModel availableShift,
		Action<IEnumerable<CalendarEventOperation>> performedOperations)
		: base(ownerContext, yesPleaseDomainModel, availableShift, performedOperations)
	{
		_Comment = Property<string?>("Comment");
		// Send can run only while IsWorking is false.
		SendRequestCommand = Command("SendRequestCommand", SendRequestAsync, () => !IsWorking);
		// Going back pops the page without sending anything.
		NavigateBackCommand = Command("NavigateBackCommand", () => Shell.Current.GoBackAsync());
	}

	public ICommand SendRequestCommand { get; }
	public ICommand NavigateBackCommand { get; }

	public string? Comment
	{
		get => _Comment.Value;
		set => _Comment.Value = value;
	}

	private async void SendRequestAsync()
	{
		await ProgressScopeAsync(async () =>
		{
			// An empty comment goes out as an empty string; the request uses no cancellation
			// token, so once sent it runs to its end.
			var shift = await _DomainModel.CreateYesPleaseRequest(AvailableShift.UniqueKey.Key, Comment ?? string.Empty, CancellationToken.None);
			await CompleteAsync(shift);
		});
	}
}
