/*
 * Backs the page for creating an absence request, prefilled from optional default values. When the
 * view model is assigned to its page it loads the form with the default department. The create
 * command, enabled only when the form is complete and nothing is running, sends the period and
 * inputs to the domain model. When a request comes back, it reports the calendar changes and goes
 * back.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Factories;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public sealed class CreateAbsenceRequestViewModel : AbsenceRequestViewModelBase
    {
        private readonly AbsenceRequestDefaultValues _DefaultValues;

        public CreateAbsenceRequestViewModel(
            IOwnerContext ownerContext,
            IAppStates appStates,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceCodeViewModelFactory,
            IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> absenceDepartmentViewModelFactory,
            IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> absenceShiftViewModelFactory,
            AbsenceDomainModel absenceDomainModel,
            Action<IEnumerable<CalendarEventOperation>> performedOperations,
            AbsenceRequestDefaultValues defaultValues)
            : base(ownerContext, absenceCodeViewModelFactory, absenceDepartmentViewModelFactory, absenceShiftViewModelFactory, absenceDomainModel, performedOperations)
        {
            _ = appStates ?? throw new ArgumentNullException(nameof(appStates));
            // Missing defaults mean no preset department and today as the date.
            _DefaultValues = defaultValues ?? new AbsenceRequestDefaultValues();

            FromDate = _DefaultValues.Start ?? DateTime.Today;
            // The to date follows the from date, so the form starts as a one-day request.
            ToDate = FromDate;

            CreateRequestCommand = Command("CreateRequestCommand", CreateRequestAsync, () => IsComplete && !IsWorking);
        }

        public ICommand CreateRequestCommand { get; }

        public override Task OnViewModelAssigned() => ProgressScopeAsync(() => LoadAsync(_DefaultValues.DepartmentCode));

        private async void CreateRequestAsync()
        {
            await ProgressScopeAsync(async () =>
            {
                var (interval, isAllDayEvent, numberOfDays) = GetPeriod();
                // The shift key goes only with an hour request and the child key only when the
                // code requires a child; every code property is sent, empty ones as empty strings.
                var request = await SaveRequestAsync(() => DomainModel.CreateAbsenceRequest(
                    interval,
                    isAllDayEvent,
                    numberOfDays,
                    SelectedAbsenceCode?.AbsenceCodeCode,
                    SelectedDepartment?.Code,
                    isAllDayEvent ? null : SelectedShift?.Key,
                    Comment,
                    HasChildRequirement ? SelectedChild?.Key : null,
                    AbsenceProperties.Select(p => p.ToValueModel()).ToList()));

                // On a null result nothing is reported and the page stays open with its input.
                if (request is not null)
                {
                    // Nothing is replaced, so only the period's requests are sent as updates.
                    await CompleteAsync(interval, null);
                }
            });
        }
    }
}
