/*
 * Holds the form state shared by creating and editing an absence request and reloads dependent
 * lists as it changes. LoadAsync fills departments and children and picks a department; that
 * selection starts loading the department's absence codes, changing the from date reloads that
 * day's shifts, and choosing a shift copies its hours into the time fields. Subclasses save only
 * when IsComplete holds, turn the inputs into a period with GetPeriod, and after a successful save
 * call CompleteAsync, which reports the calendar changes through the callback and goes back.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Core.Intervals;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.ExtensionMethods;
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Factories;
using Microsoft.Maui.Controls;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    /// <summary>
    ///     What the create and edit absence request pages share: department, absence code, period (several days, or
    ///     hours on one day), shift, child, the code's own properties and the comment; and saving the request.
    /// </summary>
    public abstract class AbsenceRequestViewModelBase : AppPageViewModel
    {
        private readonly IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> _AbsenceCodeViewModelFactory;
        private readonly IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> _AbsenceDepartmentViewModelFactory;
        private readonly IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> _AbsenceShiftViewModelFactory;

        private readonly IProperty<List<AbsenceDepartmentViewModel>> _Departments;
        private readonly IProperty<AbsenceDepartmentViewModel?> _SelectedDepartment;
        private readonly IProperty<List<AbsenceCodeViewModel>> _AbsenceCodes;
        private readonly IProperty<AbsenceCodeViewModel?> _SelectedAbsenceCode;
        private readonly IProperty<DateTime> _FromDate;
        private readonly IProperty<DateTime> _ToDate;
        private readonly IProperty<TimeSpan?> _FromTime;
        private readonly IProperty<TimeSpan?> _ToTime;
        private readonly IProperty<bool> _IsSeveralDays;
        private readonly IProperty<List<AbsenceRequestPlannedShiftViewModel>> _Shifts;
        private readonly IProperty<AbsenceRequestShiftSelectionViewModelBase?> _SelectedShift;
        private readonly IProperty<List<ChildModel>> _Children;
        private readonly IProperty<ChildModel?> _SelectedChild;
        private readonly IProperty<string?> _Comment;
        /// <summary>
        /// The latest absence code load, started by a department change; it starts completed so
        /// awaiting it before any change returns at once.
        /// </summary>
        private Task _AbsenceCodesLoading = Task.CompletedTask;

        protected AbsenceRequestViewModelBase(
            IOwnerContext ownerContext,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceCodeViewModelFactory,
            IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> absenceDepartmentViewModelFactory,
            IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> absenceShiftViewModelFactory,
            AbsenceDomainModel absenceDomainModel,
            Action<IEnumerable<CalendarEventOperation>> performedOperations)
            : base(ownerContext)
        {
            _AbsenceCodeViewModelFactory = absenceCodeViewModelFactory ?? throw new ArgumentNullException(nameof(absenceCodeViewModelFactory));
            _AbsenceDepartmentViewModelFactory = absenceDepartmentViewModelFactory ?? throw new ArgumentNullException(nameof(absenceDepartmentViewModelFactory));
            _AbsenceShiftViewModelFactory = absenceShiftViewModelFactory ?? throw new ArgumentNullException(nameof(absenceShiftViewModelFactory));
            DomainModel = absenceDomainModel ?? throw new ArgumentNullException(nameof(absenceDomainModel));
            PerformedOperations = performedOperations ?? throw new ArgumentNullException(nameof(performedOperations));

            _Departments = Property("Departments", new List<AbsenceDepartmentViewModel>());
            _SelectedDepartment = Property<AbsenceDepartmentViewModel?>("SelectedDepartment");
            _AbsenceCodes = Property("AbsenceCodes", new List<AbsenceCodeViewModel>());
            _SelectedAbsenceCode = Property<AbsenceCodeViewModel?>("SelectedAbsenceCode");
            // Both dates start today; subclasses overwrite them in their constructors or while
            // loading.
            _FromDate = Property("FromDate", DateTime.Today);
            _ToDate = Property("ToDate", DateTime.Today);
            _FromTime = Property<TimeSpan?>("FromTime");
            _ToTime = Property<TimeSpan?>("ToTime");
            _IsSeveralDays = Property("IsSeveralDays", false);
            _Shifts = Property("Shifts", new List<AbsenceRequestPlannedShiftViewModel>());
            _SelectedShift = Property<AbsenceRequestShiftSelectionViewModelBase?>("SelectedShift");
            _Children = Property("Children", new List<ChildModel>());
            _SelectedChild = Property<ChildModel?>("SelectedChild");
            _Comment = Property<string?>("Comment");

            NavigateBackCommand = Command("NavigateBackCommand", () => Shell.Current.GoBackAsync());

            // The task is stored before it is awaited, so LoadAsync can wait for the very load its
            // department assignment started.
            WhenChanged(_SelectedDepartment, async () => await (_AbsenceCodesLoading = LoadAbsenceCodesAsync()));
            // Shifts depend on the from date only; a change of the to date does not reload them.
            WhenChanged(_FromDate, async () => await LoadShiftsAsync());
            WhenChanged(_SelectedShift, () =>
            {
                // A cleared selection leaves the times as they are.
                if (_SelectedShift.Value is { } shift)
                {
                    // Only the time of day is taken, e.g. a shift from 22:00 to 06:00 the next
                    // morning gives 22:00 and 06:00; GetPeriod then moves the end to the next day.
                    _FromTime.Value = shift.Start.TimeOfDay;
                    _ToTime.Value = shift.End.TimeOfDay;
                }
            });
        }

        protected AbsenceDomainModel DomainModel { get; }
        protected Action<IEnumerable<CalendarEventOperation>> PerformedOperations { get; }

        public ICommand NavigateBackCommand { get; }

        public List<AbsenceDepartmentViewModel> Departments => _Departments.Value;
        public AbsenceDepartmentViewModel? SelectedDepartment { get => _SelectedDepartment.Value; set => _SelectedDepartment.Value = value; }
        public List<AbsenceCodeViewModel> AbsenceCodes => _AbsenceCodes.Value;
        public AbsenceCodeViewModel? SelectedAbsenceCode { get => _SelectedAbsenceCode.Value; set => _SelectedAbsenceCode.Value = value; }
        /// <summary>
        /// Names of the properties the absence code list reads each item's icon and label from.
        /// </summary>
        public string AbsenceCodeIconProperty => nameof(AbsenceCodeViewModel.Icon24PxFilename);
        public string AbsenceCodeNameProperty => nameof(AbsenceCodeViewModel.DisplayName);
        public string AbsenceCodeListHeaderText => AppLocalization.Absence_SelectAbsenceCode;
        public string AbsenceCodeListSearchBarPlaceHolder => AppLocalization.Absence_SelectAbsenceCode;
        /// <summary>
        /// Only the date part is kept, so a time that comes with a picked date is dropped.
        /// </summary>
        public DateTime FromDate { get => _FromDate.Value; set => _FromDate.Value = value.Date; }
        public DateTime ToDate { get => _ToDate.Value; set => _ToDate.Value = value.Date; }
        public TimeSpan? FromTime { get => _FromTime.Value; set => _FromTime.Value = value; }
        public TimeSpan? ToTime { get => _ToTime.Value; set => _ToTime.Value = value; }
        public bool IsSeveralDays { get => _IsSeveralDays.Value; set => _IsSeveralDays.Value = value; }
        /// <summary>
        /// Hours can be entered only for a one-day request whose code allows hour absences; with no
        /// code selected there is no time selection.
        /// </summary>
        public bool IsTimeSelectionAvailable => !IsSeveralDays && (SelectedAbsenceCode?.AllowRegisterHourAbsence ?? false);
        public List<AbsenceRequestPlannedShiftViewModel> Shifts => _Shifts.Value;
        public AbsenceRequestShiftSelectionViewModelBase? SelectedShift { get => _SelectedShift.Value; set => _SelectedShift.Value = value; }
        public List<ChildModel> Children => _Children.Value;
        public ChildModel? SelectedChild { get => _SelectedChild.Value; set => _SelectedChild.Value = value; }
        /// <summary>
        /// A child is needed only when the selected code has a child requirement.
        /// </summary>
        public bool HasChildRequirement => SelectedAbsenceCode?.ChildRequirement is not null;
        public IEnumerable<AbsencePropertyViewModel> AbsenceProperties => SelectedAbsenceCode?.AbsenceProperties ?? [];
        public bool HasAbsenceProperties => AbsenceProperties.Any();
        /// <summary>
        /// With no code selected, a comment is allowed.
        /// </summary>
        public bool AllowRegisterComment => SelectedAbsenceCode?.AllowRegisterComment ?? true;
        public string? Comment { get => _Comment.Value; set => _Comment.Value = value; }

        /// <summary>
        /// Saving needs a department and a code, a child if the code requires one, every required
        /// code property filled, and, when hours can be entered, both times set or both empty; e.g.
        /// only a from time makes the form incomplete, while no times at all fall back to a whole
        /// day.
        /// </summary>
        protected bool IsComplete =>
            SelectedDepartment is not null &&
            SelectedAbsenceCode is not null &&
            (!HasChildRequirement || SelectedChild is not null) &&
            AbsenceProperties.All(p => !p.ShowErrorIcon) &&
            (!IsTimeSelectionAvailable || (FromTime is null) == (ToTime is null));

        /// <summary>
        /// Order matters: assigning the department starts the absence code load, which this method
        /// awaits before loading shifts, so on return departments, children, codes and shifts are
        /// all in place. The given department is picked when found, else the first one.
        /// </summary>
        protected async Task LoadAsync(string? departmentCode)
        {
            var departments = _AbsenceDepartmentViewModelFactory
                .CreateViewModels(OwnerContext, await DomainModel.GetDepartmentModels())
                .ToList();
            _Departments.Value = departments;
            _Children.Value = (await DomainModel.GetChildModels()).ToList();
            _SelectedDepartment.Value = departments.FirstOrDefault(p => p.Code == departmentCode) ?? departments.FirstOrDefault();
            await _AbsenceCodesLoading;
            await LoadShiftsAsync();
        }

        /// <summary>
        /// Keeps the chosen code when the new department offers one with the same code; otherwise
        /// the selection is cleared. Without a department the list is empty.
        /// </summary>
        private async Task LoadAbsenceCodesAsync()
        {
            var department = _SelectedDepartment.Value;
            var selectedCode = _SelectedAbsenceCode.Value?.AbsenceCodeCode;
            _AbsenceCodes.Value = department is null
                ? new List<AbsenceCodeViewModel>()
                : _AbsenceCodeViewModelFactory.CreateViewModels(OwnerContext, await DomainModel.GetAbsenceCodeModels(department.Code)).ToList();
            _SelectedAbsenceCode.Value = _AbsenceCodes.Value.FirstOrDefault(p => p.AbsenceCodeCode == selectedCode);
        }

        /// <summary>
        /// Asks for shifts from the from date to the next day and keeps only those that start on
        /// the from date.
        /// </summary>
        private async Task LoadShiftsAsync()
        {
            var date = _FromDate.Value.Date;
            _Shifts.Value = _AbsenceShiftViewModelFactory
                .CreateViewModels(OwnerContext, await DomainModel.GetPlannedShiftModels(date, date.AddDays(1)))
                .Where(p => p.Start.Date == date)
                .ToList();
        }

        /// <summary>
        ///     The period to request: whole days from the from date (to the to date when several days; the end is
        ///     the next day's start, as the absence service takes it), or the hours on the from date.
        /// </summary>
        protected (Interval<DateTime> Interval, bool IsAllDayEvent, int NumberOfDays) GetPeriod()
        {
            // Hours path. An end at or before the start counts as the next day, e.g. 22:00 to
            // 06:00 on 1 March gives 1 March 22:00 to 2 March 06:00; equal times give a full 24
            // hours.
            if (IsTimeSelectionAvailable && FromTime is { } fromTime && ToTime is { } toTime)
            {
                var start = FromDate.Date + fromTime;
                var end = FromDate.Date + toTime;
                return (new Interval<DateTime>(start, end <= start ? end.AddDays(1) : end), false, 1);
            }

            // Whole-day path. A single-day request, or a to date not after the from date, counts
            // one day. E.g. 1 to 3 March with several days gives 1 March to 4 March and 3 days;
            // the same dates without several days give 1 to 2 March and 1 day.
            var lastDate = IsSeveralDays && ToDate > FromDate ? ToDate.Date : FromDate.Date;
            return (new Interval<DateTime>(FromDate.Date, lastDate.AddDays(1)), true, (lastDate - FromDate.Date).Days + 1);
        }

        /// <summary>
        ///     Tells the calendar of the saved request (the absence requests of its period, as the calendar now has
        ///     them) and of the request it replaced, and goes back.
        /// </summary>
        protected async Task CompleteAsync(Interval<DateTime> interval, UniqueKey? replacedKey)
        {
            // The replaced request's event is removed first, then the fresh events are added as
            // updates.
            var operations = new List<CalendarEventOperation>();
            if (replacedKey is not null)
            {
                operations.Add(CalendarEventOperation.Delete(replacedKey));
            }

            // Fetches from the start's date to the day after the end's date, so a request past
            // midnight is covered: e.g. 1 March 22:00 to 2 March 06:00 asks for 1 to 3 March.
            // Every request found in that range is sent as an update, not only the saved one.
            var requests = await DomainModel.GetAbsenceRequestEvents(interval.Start.Date, interval.End.Date.AddDays(1));
            operations.AddRange(requests.Select(CalendarEventOperation.Update));

            PerformedOperations(operations);
            await Shell.Current.GoBackAsync();
        }
    }
}
