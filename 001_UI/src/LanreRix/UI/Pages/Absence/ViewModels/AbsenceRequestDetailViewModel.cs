/*
 * Backs the detail page of one absence request: it shows the request's group type with icon and
 * color, its status, and the requester's and processor's comments, and offers edit and delete
 * while the request is unprocessed. Editing builds an EditAbsenceRequestViewModel from the same
 * factories, domain model and callback and navigates to its page. Deleting asks the domain model
 * to remove the request by its key and, when that succeeds, reports a delete operation through the
 * callback and returns to the previous page.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.UI.Pages.Absence.Converters;
using LanreRix.UI.Pages.Absence.Views;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     An absence request with its status and the processor's comment; an unprocessed one can be edited or deleted.
    /// </summary>
    public sealed class AbsenceRequestDetailViewModel : AbsenceDetailViewModelBase
    {
        /// <summary>
        /// Maps the request's group type to its icon and color.
        /// </summary>
        private readonly IAbsenceGroupTypeAppearanceConverter _AbsenceGroupTypeAppearanceConverter;
        /// <summary>
        /// These three factories are not used here directly; they are handed to the edit view
        /// model, which needs them to fill its form.
        /// </summary>
        private readonly IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> _AbsenceCodeViewModelFactory;
        private readonly IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> _AbsenceDepartmentViewModelFactory;
        private readonly IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> _AbsenceShiftViewModelFactory;
        private readonly AbsenceRequestEventViewModel _AbsenceRequest;
        private readonly AbsenceDomainModel _AbsenceDomainModel;
        /// <summary>
        /// Receives the calendar changes made on this page; it is passed on to the edit page so its
        /// changes reach the same receiver.
        /// </summary>
        private readonly Action<IEnumerable<CalendarEventOperation>> _PerformedOperations;

        public AbsenceRequestDetailViewModel(
            IOwnerContext ownerContext,
            IAbsenceGroupTypeAppearanceConverter absenceGroupTypeAppearanceConverter,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceCodeViewModelFactory,
            IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> absenceDepartmentViewModelFactory,
            IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> absenceShiftViewModelFactory,
            AbsenceRequestEventViewModel absenceRequest,
            AbsenceDomainModel absenceDomainModel,
            Action<IEnumerable<CalendarEventOperation>> performedOperations)
            : base(ownerContext, absenceRequest)
        {
            _AbsenceGroupTypeAppearanceConverter = absenceGroupTypeAppearanceConverter ?? throw new ArgumentNullException(nameof(absenceGroupTypeAppearanceConverter));
            _AbsenceCodeViewModelFactory = absenceCodeViewModelFactory ?? throw new ArgumentNullException(nameof(absenceCodeViewModelFactory));
            _AbsenceDepartmentViewModelFactory = absenceDepartmentViewModelFactory ?? throw new ArgumentNullException(nameof(absenceDepartmentViewModelFactory));
            _AbsenceShiftViewModelFactory = absenceShiftViewModelFactory ?? throw new ArgumentNullException(nameof(absenceShiftViewModelFactory));
            // The same object goes to the base constructor; this field keeps it typed for the
            // request's status, comments and key.
            _AbsenceRequest = absenceRequest;
            _AbsenceDomainModel = absenceDomainModel ?? throw new ArgumentNullException(nameof(absenceDomainModel));
            _PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

            // Both commands can run only for an unprocessed request; delete is also blocked while
            // work is in progress, so a second tap cannot start a second delete.
            EditAbsenceRequestCommand = Command("EditAbsenceRequestCommand", EditAbsenceRequestAsync, () => IsEditable);
            DeleteAbsenceRequestCommand = Command("DeleteAbsenceRequestCommand", DeleteAbsenceRequestAsync, () => IsEditable && !IsWorking);
        }

        public ICommand EditAbsenceRequestCommand { get; }
        public ICommand DeleteAbsenceRequestCommand { get; }

        public override AbsenceGroupType AbsenceGroupType => _AbsenceRequest.AbsenceGroupType;
        public override string AbsenceGroupType80PxIcon => _AbsenceGroupTypeAppearanceConverter.ConvertTo80PxIcon(AbsenceGroupType);
        public Color AbsenceGroupTypeColor => _AbsenceGroupTypeAppearanceConverter.ConvertToColor(AbsenceGroupType);
        public RequestStatus Status => _AbsenceRequest.RequestStatus;
        /// <summary>
        /// Any status other than Unprocessed makes the request read-only here.
        /// </summary>
        public bool IsEditable => Status == RequestStatus.Unprocessed;
        public string? Comment => _AbsenceRequest.RequestComment;
        public bool IsCommentVisible => !string.IsNullOrWhiteSpace(Comment);
        public string? ProcessorComment => _AbsenceRequest.RequestProcessorComment;
        public bool HasProcessorComment => !string.IsNullOrWhiteSpace(ProcessorComment);
        /// <summary>
        /// The separator is shown only when at least one of the two comments holds more than white
        /// space.
        /// </summary>
        public bool IsSeparatorVisible => IsCommentVisible || HasProcessorComment;

        /// <summary>
        /// async void because it is a command handler; the edit view model is built fresh on each
        /// call, with the request as it is now.
        /// </summary>
        private async void EditAbsenceRequestAsync()
        {
            var viewModel = new EditAbsenceRequestViewModel(
                OwnerContext,
                _AbsenceCodeViewModelFactory,
                _AbsenceDepartmentViewModelFactory,
                _AbsenceShiftViewModelFactory,
                _AbsenceRequest,
                _AbsenceDomainModel,
                _PerformedOperations);

            await Shell.Current.GoToAsync<EditAbsenceRequestPage>(viewModel);
        }

        /// <summary>
        /// async void as a command handler; the work runs inside the base class's progress scope.
        /// </summary>
        private async void DeleteAbsenceRequestAsync()
        {
            await ProgressScopeAsync(async () =>
            {
                // When the domain model answers false, nothing is reported and the page stays
                // open.
                if (await _AbsenceDomainModel.DeleteAbsenceRequest(_AbsenceRequest.UniqueKey.Key))
                {
                    // The calendar is told about the deleted event first, then the page is closed.
                    _PerformedOperations([CalendarEventOperation.Delete(_AbsenceRequest.UniqueKey)]);
                    await Shell.Current.GoBackAsync();
                }
            });
        }
    }
}
