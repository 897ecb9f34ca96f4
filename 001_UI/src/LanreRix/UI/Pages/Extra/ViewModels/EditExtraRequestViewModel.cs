/*
 * Edit page for an existing extra request. On assignment it loads the stored request into the
 * form. The edit command saves the changes under the same key and makes the calendar replace the
 * old event with the new one.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Extra.ViewModels;

public sealed class EditExtraRequestViewModel : ExtraRequestViewModelBase
{
    private readonly ExtraRequestEventViewModel _ExtraRequest;

    public EditExtraRequestViewModel(IOwnerContext ownerContext, CreateExtraRequestDomainModel extraDomainModel, ExtraRequestEventViewModel extraRequest, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext, extraDomainModel, performedOperations)
    {
        _ExtraRequest = extraRequest ?? throw new ArgumentNullException(nameof(extraRequest));
        EditRequestCommand = Command("EditRequestCommand", EditRequestAsync, () => IsSaveButtonEnabled);
    }

    public ICommand EditRequestCommand { get; }

    public override Task OnViewModelAssigned() => ProgressScopeAsync(async () =>
    {
        var request = await DomainModel.GetExtraRequestAsync(_ExtraRequest.UniqueKey.Key);
        if (request is null)
        {
            // If the request cannot be found, the form keeps its defaults and no lists are loaded.
            return;
        }

        Date = request.Date;
        Comment = request.Comment;
        TimeOffHours = request.CompandingHours;
        // Loading departments selects the request's department and waits for its codes to load
        // without a request. Only then does the next call pick the request's shift code, category,
        // reason and project, so the first load cannot overwrite them.
        await LoadAsync(request.DepartmentCode);
        await LoadDepartmentCodesAsync(request);
        // Times are set last, because selecting the shift code overwrites them with the shift's
        // times.
        FromTime = request.FromTime.TimeOfDay;
        ToTime = request.ToTime.TimeOfDay;
        BreakStartTime = request.PauseFromTime?.TimeOfDay;
        BreakEndTime = request.PauseToTime?.TimeOfDay;
    });

    private async void EditRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var (from, to, pauseFrom, pauseHours) = GetTimes();
            var request = await SaveRequestAsync(() => DomainModel.EditExtraRequestAsync(
                _ExtraRequest.UniqueKey.Key, SelectedDepartment!.Code, SelectedReasonCode!.Key, Date, SelectedShiftCode?.Key!, from, to, pauseFrom, pauseHours,
                SelectedShiftCategory?.Key!, Comment ?? string.Empty, TimeOffHours, SelectedProject?.Key!));
            if (request is not null)
            {
                // Passing the old key makes CompleteAsync delete the old event before adding the
                // saved one.
                await CompleteAsync(request, _ExtraRequest.UniqueKey);
            }
        });
    }
}
