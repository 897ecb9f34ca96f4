/*
 * Create page for an extra request. The defaults give the start date and department, loading runs
 * when the view model is assigned, and the create command sends the form to the domain model and
 * reports the new event to the calendar.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;

namespace LanreRix.UI.Pages.Extra.ViewModels;

public sealed class CreateExtraRequestViewModel : ExtraRequestViewModelBase
{
    private readonly ExtraRequestDefaultValues _DefaultValues;

    public CreateExtraRequestViewModel(IOwnerContext ownerContext, CreateExtraRequestDomainModel extraDomainModel, ExtraRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        : base(ownerContext, extraDomainModel, performedOperations)
    {
        // Null defaults are replaced by a fresh instance, so later reads of _DefaultValues need no
        // null check.
        _DefaultValues = defaultValues ?? new ExtraRequestDefaultValues();
        Date = _DefaultValues.Date ?? DateTime.Today;
        CreateRequestCommand = Command("CreateRequestCommand", CreateRequestAsync, () => IsSaveButtonEnabled);
    }

    public ICommand CreateRequestCommand { get; }

    public override Task OnViewModelAssigned() => ProgressScopeAsync(() => LoadAsync(_DefaultValues.DepartmentCode));

    private async void CreateRequestAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var (from, to, pauseFrom, pauseHours) = GetTimes();
            // The null-forgiving keys still pass null when no shift code, category or project is
            // chosen. GetTimes gives null times whenever a shift code is chosen.
            var request = await SaveRequestAsync(() => DomainModel.CreateExtraRequestAsync(
                SelectedDepartment!.Code, SelectedReasonCode!.Key, Date, SelectedShiftCode?.Key!, from, to, pauseFrom, pauseHours,
                SelectedShiftCategory?.Key!, Comment ?? string.Empty, TimeOffHours, SelectedProject?.Key!));
            if (request is not null)
            {
                await CompleteAsync(request, null);
            }
        });
    }
}
