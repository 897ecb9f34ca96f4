/*
 * Backs the page for changing an existing absence request. On assignment it reloads the request
 * from the domain model and fills the shared form from it; its command sends the changes back
 * under the request's key. After a successful update it tells the calendar to remove the old event
 * and refresh the requests of the new period, then goes back.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     Edits an unprocessed absence request; its absence code stays as requested.
    /// </summary>
    public sealed class EditAbsenceRequestViewModel : AbsenceRequestViewModelBase
    {
        private readonly AbsenceRequestEventViewModel _AbsenceRequest;

        public EditAbsenceRequestViewModel(
            IOwnerContext ownerContext,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceCodeViewModelFactory,
            IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> absenceDepartmentViewModelFactory,
            IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> absenceShiftViewModelFactory,
            AbsenceRequestEventViewModel absenceRequest,
            AbsenceDomainModel absenceDomainModel,
            Action<IEnumerable<CalendarEventOperation>> performedOperations)
            : base(ownerContext, absenceCodeViewModelFactory, absenceDepartmentViewModelFactory, absenceShiftViewModelFactory, absenceDomainModel, performedOperations)
        {
            _AbsenceRequest = absenceRequest ?? throw new ArgumentNullException(nameof(absenceRequest));
            EditRequestCommand = Command("EditRequestCommand", EditRequestAsync, () => IsComplete && !IsWorking);
        }

        public ICommand EditRequestCommand { get; }

        public bool IsAbsenceCodeSelectionVisible => false;

        public override Task OnViewModelAssigned() => ProgressScopeAsync(async () =>
        {
            var request = await DomainModel.GetAbsenceRequest(_AbsenceRequest.UniqueKey.Key);
            // A request that can no longer be found leaves the form at its defaults.
            if (request is null)
            {
                return;
            }

            // Dates are set before loading so the shifts loaded in LoadAsync belong to the
            // request's day.
            FromDate = request.Start.Date;
            // For a whole-day request the to date is the end's date; for an hour request it is the
            // start's date.
            ToDate = (request.IsAllDayEvent ? request.End : request.Start).Date;
            // Several days only for a whole-day request whose to date is after its from date.
            IsSeveralDays = request.IsAllDayEvent && ToDate > FromDate;
            Comment = request.Comment;

            // Codes and shifts must be loaded before the request's code and shift can be matched
            // by key below.
            await LoadAsync(request.Department?.Code);
            // Set after loading because LoadAsync keeps a code only if one was already selected;
            // no match leaves none selected.
            SelectedAbsenceCode = AbsenceCodes.FirstOrDefault(p => p.AbsenceCodeCode == request.AbsenceCode?.Code);
            SelectedChild = Children.FirstOrDefault(p => p.Key == request.ChildKey);
            // Selecting the shift copies its hours into the times, so the request's own times are
            // set afterwards and win for an hour request.
            SelectedShift = Shifts.FirstOrDefault(p => p.Key == request.ShiftKey);

            if (!request.IsAllDayEvent)
            {
                FromTime = request.Start.TimeOfDay;
                ToTime = request.End.TimeOfDay;
            }

            // Property view models come from the selected code, so values are applied only after
            // it is set; a value whose key the code lacks is skipped.
            foreach (var value in request.AbsencePropertyValues ?? [])
            {
                if (AbsenceProperties.FirstOrDefault(p => p.Key == value.Key) is { } property)
                {
                    property.SelectedValue = value.Value;
                }
            }
        });

        private async void EditRequestAsync()
        {
            await ProgressScopeAsync(async () =>
            {
                var (interval, isAllDayEvent, numberOfDays) = GetPeriod();
                var request = await SaveRequestAsync(() => DomainModel.UpdateAbsenceRequest(
                    _AbsenceRequest.UniqueKey.Key,
                    interval,
                    isAllDayEvent,
                    numberOfDays,
                    SelectedAbsenceCode?.AbsenceCodeCode,
                    SelectedDepartment?.Code,
                    isAllDayEvent ? null : SelectedShift?.Key,
                    Comment,
                    HasChildRequirement ? SelectedChild?.Key : null,
                    AbsenceProperties.Select(p => p.ToValueModel()).ToList()));

                if (request is not null)
                {
                    // The old key is passed so its event is removed before the refreshed requests
                    // are added.
                    await CompleteAsync(interval, _AbsenceRequest.UniqueKey);
                }
            });
        }
    }
}
