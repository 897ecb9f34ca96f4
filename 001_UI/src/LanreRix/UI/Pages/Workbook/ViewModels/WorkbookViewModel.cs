/*
 * Loads and presents one department's workbook: the working shifts from the selected day through
 * the next six days, grouped by day, and the employees off duty on the selected day. Changing the
 * selected date or the department reloads the data. OnViewModelAssigned fills the department list,
 * and its choice of default department triggers the first load. Each load takes a number from a
 * counter and discards its results if a newer load has started in the meantime. The current view
 * switches among the day view, the list view and the off-duty view, and remembers which shift view
 * to return to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Workbook;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Constants;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Workbook.Enums;
using LanreRix.UI.Pages.Workbook.Factories;
using LanreRix.UI.Pages.Workbook.Models;
using LanreRix.UI.Windows;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Pages.Workbook.ViewModels
{
    /// <summary>
    /// The department workbook: who works on the selected day (day view) and in the week from it (list view), and who
    /// is off duty that day, for the selected department.
    /// </summary>
    public sealed class WorkbookViewModel : AppPageViewModel
    {
        /// <summary>
        /// Width of the loaded range in days. The range runs from the selected date up to, but not
        /// including, that date plus this many days, e.g. from the 10th it covers the 10th through
        /// the 16th.
        /// </summary>
        private const int DaysShown = 7;

        private readonly IWorkbookService _WorkbookService;
        private readonly IConfigService _ConfigService;
        private readonly IWorkingShiftViewModelFactory _WorkingShiftViewModelFactory;
        private readonly IOffDutyEmployeesViewModelFactory _OffDutyEmployeesViewModelFactory;

        private readonly IProperty<DateTime> _SelectedDate;
        private readonly IProperty<WorkbookViews> _CurrentView;
        /// <summary>
        /// Remembers the last shift view, day or list, so that leaving the off-duty view goes back
        /// to it; only those two values are ever stored here.
        /// </summary>
        private readonly IProperty<WorkbookViews> _WorkingShiftsView;
        private readonly IListProperty<DepartmentModel> _Departments;
        private readonly IProperty<DepartmentModel> _SelectedDepartment;
        private readonly IListProperty<WorkingShiftsViewGroup> _WorkingShiftGroups;
        private readonly IListProperty<WorkingShiftsViewGroup> _DayViewWorkingShifts;
        private readonly IListProperty<List<OffDutyEmployeeViewModel>> _OffDutyEmployeesDayGroups;
        private readonly IProperty<int> _FirstVisibleItemIndex;
        private readonly IProperty<object> _ScrollToItem;
        private readonly IReadableProperty<bool> _HasEventsOnCurrentDate;
        private readonly IReadableProperty<Color> _SelectedDateTextColor;
        private readonly IReadableProperty<bool> _IsWorkingShiftsDayView;
        private readonly IReadableProperty<bool> _IsWorkingShiftsListView;
        private readonly IReadableProperty<bool> _IsOffDutyEmployeesViewVisible;
        private readonly IReadableProperty<string> _ToggleIcon;
        private readonly IReadableProperty<string> _SelectedDepartmentName;
        private readonly IReadableProperty<bool> _IsDepartmentSelectionVisible;
        private readonly IReadableProperty<bool> _IsDepartmentSelectionEnabled;
        /// <summary>
        /// Counts started loads; a load keeps its results only if this still equals the number it
        /// took when it started.
        /// </summary>
        private int _LoadCount;

        /// <summary>
        /// Creates an instance of <see cref="WorkbookViewModel"/>
        /// </summary>
        public WorkbookViewModel(IWorkbookService workbookService, IConfigService configService,
            IWorkingShiftViewModelFactory workingShiftViewModelFactory, IOffDutyEmployeesViewModelFactory offDutyEmployeesViewModelFactory)
            : base(null)
        {
            _WorkbookService = workbookService ?? throw new ArgumentNullException(nameof(workbookService));
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
            _WorkingShiftViewModelFactory = workingShiftViewModelFactory ?? throw new ArgumentNullException(nameof(workingShiftViewModelFactory));
            _OffDutyEmployeesViewModelFactory = offDutyEmployeesViewModelFactory ?? throw new ArgumentNullException(nameof(offDutyEmployeesViewModelFactory));

            // Starts on today at midnight; every assignment in this class keeps the date at
            // midnight, which the group-key comparisons in LoadWorkbook rely on.
            _SelectedDate = Property(nameof(SelectedDate), DateTime.Today);
            // Both view properties start at the day view, so the first toggle goes to the list
            // view.
            _CurrentView = Property(nameof(CurrentView), WorkbookViews.IsWorkingShiftsDayView);
            _WorkingShiftsView = Property("WorkingShiftsView", WorkbookViews.IsWorkingShiftsDayView);
            _Departments = List<DepartmentModel>(nameof(Departments));
            _SelectedDepartment = Property<DepartmentModel>(nameof(SelectedDepartment));
            _WorkingShiftGroups = List<WorkingShiftsViewGroup>(nameof(WorkingShiftGroups));
            _DayViewWorkingShifts = List<WorkingShiftsViewGroup>(nameof(DayViewWorkingShifts));
            _OffDutyEmployeesDayGroups = List<List<OffDutyEmployeeViewModel>>(nameof(OffDutyEmployeesDayGroups));
            _FirstVisibleItemIndex = Property(nameof(FirstVisibleItemIndex), 0);
            _ScrollToItem = Property<object>(nameof(ScrollToItem));

            // True when the visible view has a non-empty group. The off-duty view checks the
            // off-duty groups; both shift views check only the selected day's shifts, so the list
            // view's other days are ignored.
            _HasEventsOnCurrentDate = Computed(nameof(HasEventsOnCurrentDate), () => _CurrentView.Value == WorkbookViews.OffDutyEmployeesView
                ? _OffDutyEmployeesDayGroups.Any(group => group.Count > 0)
                : _DayViewWorkingShifts.Any(group => group.Count > 0));
            // Today takes precedence over Sunday: today shows ocean blue, any other Sunday shows
            // red, and every other day shows the default text colour.
            _SelectedDateTextColor = Computed(nameof(SelectedDateTextColor), () =>
            {
                if (_SelectedDate.Value == DateTime.Today)
                    return GalbemexColors.GalbemexOceanBlue;

                return _SelectedDate.Value.DayOfWeek == DayOfWeek.Sunday ? GalbemexColors.Red : GalbemexColors.DefaultTextColor;
            });

            _IsWorkingShiftsDayView = Computed(nameof(IsWorkingShiftsDayView), () => _CurrentView.Value == WorkbookViews.IsWorkingShiftsDayView);
            _IsWorkingShiftsListView = Computed(nameof(IsWorkingShiftsListView), () => _CurrentView.Value == WorkbookViews.IsWorkingShiftsListView);
            _IsOffDutyEmployeesViewVisible = Computed(nameof(IsOffDutyEmployeesViewVisible), () => _CurrentView.Value == WorkbookViews.OffDutyEmployeesView);
            // Shows the day icon only while the list view is current; the off-duty view also shows
            // the list icon.
            _ToggleIcon = Computed(nameof(ToggleIcon), () => _IsWorkingShiftsListView.Value ? "calendar_day_24px.png" : "calendar_list.png");
            _SelectedDepartmentName = Computed(nameof(SelectedDepartmentName), () => _SelectedDepartment.Value?.Name);
            // The department picker appears once there is any department, but it accepts input
            // only when there are two or more.
            _IsDepartmentSelectionVisible = Computed(nameof(IsDepartmentSelectionVisible), () => _Departments.Count > 0);
            _IsDepartmentSelectionEnabled = Computed(nameof(IsDepartmentSelectionEnabled), () => _Departments.Count > 1);

            // The date commands only set the selected date; the WhenChanged hooks below start the
            // reload.
            GoToTodayCommand = Command(nameof(GoToTodayCommand), () => _SelectedDate.Value = DateTime.Today);
            NextDayCommand = Command(nameof(NextDayCommand), () => _SelectedDate.Value = _SelectedDate.Value.AddDays(1));
            PreviousDayCommand = Command(nameof(PreviousDayCommand), () => _SelectedDate.Value = _SelectedDate.Value.AddDays(-1));
            // The picked date is cut to midnight before it is stored.
            PromptDateSelectionCommand = Command(nameof(PromptDateSelectionCommand),
                () => AppDialogs.DatePrompt(_SelectedDate.Value, selectedDate => _SelectedDate.Value = selectedDate.Date));
            ToggleViewCommand = Command(nameof(ToggleViewCommand), ToggleViewCommandAction);
            ToggleOffDutyEmployeesCommand = Command(nameof(ToggleOffDutyEmployeesCommand), ToggleOffDutyEmployeesCommandAction);

            // Setting either the date or the department starts LoadWorkbook.
            WhenChanged(_SelectedDate, LoadWorkbook);
            WhenChanged(_SelectedDepartment, LoadWorkbook);
        }

        public DateTime SelectedDate
        {
            get => _SelectedDate.Value;
            // Drops the time of day so that the value compares equal to the day keys used in
            // LoadWorkbook.
            set => _SelectedDate.Value = value.Date;
        }

        public WorkbookViews CurrentView => _CurrentView.Value;

        public bool IsWorkingShiftsDayView => _IsWorkingShiftsDayView.Value;
        public bool IsWorkingShiftsListView => _IsWorkingShiftsListView.Value;
        public bool IsOffDutyEmployeesViewVisible => _IsOffDutyEmployeesViewVisible.Value;

        public IList<DepartmentModel> Departments => _Departments;

        public DepartmentModel SelectedDepartment
        {
            get => _SelectedDepartment.Value;
            set => _SelectedDepartment.Value = value;
        }

        public string SelectedDepartmentName => _SelectedDepartmentName.Value;
        public string DepartmentIcon => "department_24px.png";
        public bool IsDepartmentSelectionVisible => _IsDepartmentSelectionVisible.Value;
        public bool IsDepartmentSelectionEnabled => _IsDepartmentSelectionEnabled.Value;
        /// <summary>
        /// Grey text while the picker is disabled, that is, with fewer than two departments.
        /// </summary>
        public Color DepartmentSelectionTextColor => IsDepartmentSelectionEnabled ? GalbemexColors.DefaultTextColor : GalbemexColors.GalbemexWarmGrayTwo;

        /// <summary>
        /// The working shifts of the selected day, as one group.
        /// </summary>
        public IList<WorkingShiftsViewGroup> DayViewWorkingShifts => _DayViewWorkingShifts;

        /// <summary>
        /// The working shifts of the week from the selected day, a group a day.
        /// </summary>
        public IList<WorkingShiftsViewGroup> WorkingShiftGroups => _WorkingShiftGroups;

        /// <summary>
        /// The employees off duty on the selected day.
        /// </summary>
        public IList<List<OffDutyEmployeeViewModel>> OffDutyEmployeesDayGroups => _OffDutyEmployeesDayGroups;

        public bool HasEventsOnCurrentDate => _HasEventsOnCurrentDate.Value;
        public Color SelectedDateTextColor => _SelectedDateTextColor.Value;

        public int FirstVisibleItemIndex
        {
            get => _FirstVisibleItemIndex.Value;
            set => _FirstVisibleItemIndex.Value = value;
        }

        public object ScrollToItem
        {
            get => _ScrollToItem.Value;
            set => _ScrollToItem.Value = value;
        }

        public string ToggleIcon => _ToggleIcon.Value;
        /// <summary>
        /// The icon name carries today's day of the month, e.g. the 5th gives
        /// "calendar_today_5_24px.png".
        /// </summary>
        public string TodayIcon => $"calendar_today_{DateTime.Today.Day}_24px.png";

        public ICommand GoToTodayCommand { get; }
        public ICommand NextDayCommand { get; }
        public ICommand PreviousDayCommand { get; }
        public ICommand PromptDateSelectionCommand { get; }
        public ICommand ToggleViewCommand { get; }
        public ICommand ToggleOffDutyEmployeesCommand { get; }

        /// <summary>
        /// A null department result becomes an empty list. The selection is the department whose
        /// code matches the default values, or else the first department. With no departments the
        /// selection stays null, so nothing loads.
        /// </summary>
        public override async Task OnViewModelAssigned()
        {
            var departments = await _ConfigService.GetAccessibleDepartmentsAsync(CancellationToken.None) ?? Enumerable.Empty<DepartmentModel>();
            var defaultValues = await _ConfigService.GetDefaultValuesAsync(CancellationToken.None);

            _Departments.Clear();
            _Departments.AddRange(departments.ToList());

            _SelectedDepartment.Value = _Departments.FirstOrDefault(department => department.Code == defaultValues?.DepartmentCode)
                ?? _Departments.FirstOrDefault();
        }

        /// <summary>
        /// Every refresh request reloads, whatever its reason.
        /// </summary>
        protected override void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
        {
            LoadWorkbook();
        }

        /// <summary>
        /// The check reads the current view, not the remembered one, so toggling from the off-duty
        /// view always opens the day view; from a shift view it flips between day and list.
        /// </summary>
        private void ToggleViewCommandAction()
        {
            _WorkingShiftsView.Value = IsWorkingShiftsDayView
                ? WorkbookViews.IsWorkingShiftsListView
                : WorkbookViews.IsWorkingShiftsDayView;
            _CurrentView.Value = _WorkingShiftsView.Value;
        }

        /// <summary>
        /// Leaving the off-duty view returns to the remembered shift view; entering it leaves that
        /// memory unchanged.
        /// </summary>
        private void ToggleOffDutyEmployeesCommandAction()
        {
            _CurrentView.Value = IsOffDutyEmployeesViewVisible ? _WorkingShiftsView.Value : WorkbookViews.OffDutyEmployeesView;
        }

        /// <summary>
        /// async void and started by change hooks and refresh requests, so nothing awaits it.
        /// Without a department it returns at once and the lists keep their old contents.
        /// </summary>
        private async void LoadWorkbook()
        {
            var department = _SelectedDepartment.Value;
            if (department == null)
                return;

            // Taken before any await, so that overlapping loads can later tell which one is the
            // newest.
            var load = Interlocked.Increment(ref _LoadCount);
            var fromDate = _SelectedDate.Value.Date;
            // Half-open range: a selected date of the 10th at 00:00 gives an end of the 17th at
            // 00:00.
            var toDate = fromDate.AddDays(DaysShown);
            var departmentCodes = new[] { department.Code };

            await ProgressScopeAsync(async () =>
            {
                var workingShifts = await _WorkbookService.GetWorkingShiftsAsync(fromDate, toDate, departmentCodes, CancellationToken.None);
                // Both calls finish before the staleness check, so a stale load still waits for
                // both services but then changes nothing.
                var offDutyEmployees = await _WorkbookService.GetOffDutyEmployeesAsync(fromDate, toDate, departmentCodes, false, CancellationToken.None);
                // A newer load has started; dropping these results keeps the lists in step with
                // the latest date and department.
                if (load != _LoadCount)
                    return;

                // Shifts are filtered to the range by display date, turned into view models by the
                // factory, then grouped by day in date order. Days without shifts get no group.
                var groups = _WorkingShiftViewModelFactory.Create(OwnerContext, workingShifts
                        .Where(shift => shift.DisplayDate.Date >= fromDate && shift.DisplayDate.Date < toDate))
                    .GroupBy(shift => shift.DisplayDate.Date)
                    .OrderBy(group => group.Key)
                    .Select(group => new WorkingShiftsViewGroup(group.Key, group))
                    .ToList();

                _WorkingShiftGroups.Clear();
                _WorkingShiftGroups.AddRange(groups);

                _DayViewWorkingShifts.Clear();
                // The day view reuses the selected day's group from the week, so it stays empty
                // when that day has no shifts.
                _DayViewWorkingShifts.AddRange(groups.Where(group => group.GroupTitle == fromDate).ToList());

                _OffDutyEmployeesDayGroups.Clear();
                // Off-duty employees are fetched for the whole range, but only the selected day's
                // are kept, always as one group, which may be empty.
                _OffDutyEmployeesDayGroups.Add(_OffDutyEmployeesViewModelFactory.Create(OwnerContext, offDutyEmployees
                        .Where(employee => employee.DisplayDate.Date == fromDate))
                    .ToList());
            });
        }
    }
}
