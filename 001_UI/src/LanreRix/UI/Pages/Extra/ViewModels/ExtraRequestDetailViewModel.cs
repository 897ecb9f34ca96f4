/*
 * Detail page view model for an extra request, reading title, times, location, status and comments
 * from the request's calendar view model. Editing opens the edit page with the same calendar
 * callback. Deleting asks the domain model to delete the request, reports the removal through the
 * callback and goes back. Both commands are enabled only while the request is unprocessed.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Services.Navigation;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Extra.ViewModels;

/// <summary>
///     An extra request with its status and the processor's comment; an unprocessed one can be edited or deleted.
/// </summary>
public sealed class ExtraRequestDetailViewModel : AppPageViewModel
{
    private readonly CreateExtraRequestDomainModel _ExtraDomainModel;
    private readonly ExtraNavigationService _ExtraNavigationService;
    private readonly ExtraRequestEventViewModel _ExtraRequest;
    private readonly Action<IEnumerable<CalendarEventOperation>> _PerformedOperations;

    public ExtraRequestDetailViewModel(IOwnerContext ownerContext, CreateExtraRequestDomainModel extraDomainModel, ExtraNavigationService extraNavigationService, ExtraRequestEventViewModel extraRequest, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext)
    {
        _ExtraDomainModel = extraDomainModel ?? throw new ArgumentNullException(nameof(extraDomainModel));
        _ExtraNavigationService = extraNavigationService ?? throw new ArgumentNullException(nameof(extraNavigationService));
        _ExtraRequest = extraRequest ?? throw new ArgumentNullException(nameof(extraRequest));
        _PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

        // The callback is passed on so that the edit page, not this one, reports its change to the
        // calendar.
        EditRequestCommand = Command("EditRequestCommand", () => _ExtraNavigationService.NavigateToEditExtraRequestPage(OwnerContext, _ExtraRequest, _PerformedOperations), () => IsEditable);
        // Also disabled while IsWorking is true, so a delete cannot start during other work.
        DeleteRequestCommand = Command("DeleteRequestCommand", DeleteRequestAsync, () => IsEditable && !IsWorking);
    }

    public ICommand EditRequestCommand { get; }
    public ICommand DeleteRequestCommand { get; }

    public string Title => _ExtraRequest.Title;
    public DateTime Start => _ExtraRequest.Start;
    public DateTime End => _ExtraRequest.End;
    /// <summary>
    /// Time of day only, so an end after midnight shows its clock time without the day.
    /// </summary>
    public TimeSpan FromTime => Start.TimeOfDay;
    public TimeSpan ToTime => End.TimeOfDay;
    public string Location => _ExtraRequest.Location;
    public RequestStatus Status => _ExtraRequest.RequestStatus;
    /// <summary>
    /// Any status other than unprocessed makes the request read-only.
    /// </summary>
    public bool IsEditable => Status == RequestStatus.Unprocessed;
    public string? Comment => _ExtraRequest.RequestComment;
    public string? ProcessorComment => _ExtraRequest.RequestProcessorComment;
    public bool HasProcessorComment => !string.IsNullOrWhiteSpace(ProcessorComment);

    private async void DeleteRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            // When the domain model reports failure, nothing is reported and the page stays open.
            if (await _ExtraDomainModel.DeleteExtraRequestAsync(_ExtraRequest.UniqueKey.Key))
            {
                // The calendar is told to drop the event by its key before the page closes.
                _PerformedOperations([CalendarEventOperation.Delete(_ExtraRequest.UniqueKey)]);
                await Shell.Current.GoBackAsync();
            }
        });
    }
}
