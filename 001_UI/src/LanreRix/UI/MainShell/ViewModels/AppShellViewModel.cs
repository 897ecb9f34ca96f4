/*
 * Holds the shell's status bar color and one visibility flag per navigation page. Every page
 * starts hidden and is filled in from the domain model. A full refresh through
 * UpdateVisibilityAsync or a data refresh request recomputes all flags. Each availability-changed
 * message recomputes only its own flag, and the calendar message also recomputes tasks. Flag
 * writes are wrapped in InvokeOnMainThreadAsync. A connection alert message is passed straight to
 * a dialog.
 */
using System;
using System.Threading.Tasks;
using LanreRix.Constants;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.MainShell.DomainModels;
using LanreRix.UI.Windows;
using Microsoft.Maui.Graphics;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.MainShell.ViewModels
{
    /// <summary>
    ///     Represents the viewmodel that is used as a datacontext of application shell.
    /// </summary>
    public class AppShellViewModel : AppPageViewModel,
        ISubscriber<CalendarAvailabilityChangedMessage>,
        ISubscriber<AvailabilityAvailabilityChangedMessage>,
        ISubscriber<AvailableShiftsAvailabilityChangedMessage>,
        ISubscriber<BanksAvailabilityChangedMessage>,
        ISubscriber<ColleaguesAvailabilityChangedMessage>,
        ISubscriber<HourListAvailabilityChangedMessage>,
        ISubscriber<WorkbookAvailabilityChangedMessage>,
        ISubscriber<FlexitimeAvailabilityChangedMessage>,
        ISubscriber<RequestsAvailabilityChangedMessage>,
        ISubscriber<ShowConnectionRelatedAlertMessage>
    {
        #region DI

        private readonly AppShellDomainModel _DomainModel;

        #endregion DI

        /// <summary>
        /// Starts as the ocean blue brand color and changes only through SetStatusBarColor.
        /// </summary>
        private readonly IProperty<Color> _StatusBarColor;

        #region Visibility

        private readonly IProperty<bool> _IsAvailabilityVisible;
        private readonly IProperty<bool> _IsAvailableShiftVisible;
        private readonly IProperty<bool> _IsBankVisible;
        private readonly IProperty<bool> _IsRequestsVisible;
        private readonly IProperty<bool> _IsCalendarVisible;
        private readonly IProperty<bool> _IsColleagueVisible;
        private readonly IProperty<bool> _IsFlexVisible;
        private readonly IProperty<bool> _IsHourListVisible;
        private readonly IProperty<bool> _IsTaskVisible;
        private readonly IProperty<bool> _IsWorkbookVisible;

        #endregion Visibility

        /// <summary>
        ///     Creates new instance of the AppShellViewModel class.
        /// </summary>
        public AppShellViewModel(AppShellDomainModel domainModel)
            : base(null)
        {
            _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

            _StatusBarColor = Property(nameof(StatusBarColor), GalbemexColors.GalbemexOceanBlue);

            // Every page flag starts false, so pages stay hidden until the first visibility check
            // sets them.
            _IsAvailabilityVisible = Property(nameof(IsAvailabilityVisible), false);
            _IsAvailableShiftVisible = Property(nameof(IsAvailableShiftVisible), false);
            _IsBankVisible = Property(nameof(IsBankVisible), false);
            _IsRequestsVisible = Property(nameof(IsRequestsVisible), false);
            _IsCalendarVisible = Property(nameof(IsCalendarVisible), false);
            _IsColleagueVisible = Property(nameof(IsColleagueVisible), false);
            _IsFlexVisible = Property(nameof(IsFlexVisible), false);
            _IsHourListVisible = Property(nameof(IsHourListVisible), false);
            _IsTaskVisible = Property(nameof(IsTaskVisible), false);
            _IsWorkbookVisible = Property(nameof(IsWorkbookVisible), false);
        }

        /// <summary>
        /// Runs the ten checks one after another inside one main-thread callback, and each flag is
        /// set as soon as its own check returns. If a check throws, the flags after it keep their
        /// earlier values.
        /// </summary>
        public async Task UpdateVisibilityAsync()
        {
            await InvokeOnMainThreadAsync(async () =>
            {
                _IsAvailabilityVisible.Value = await _DomainModel.GetAvailabilityRegistrationAvailability();
                _IsAvailableShiftVisible.Value = await _DomainModel.CheckAvailableShiftsAvailability();
                _IsBankVisible.Value = await _DomainModel.CheckBankListAvailability();
                _IsRequestsVisible.Value = await _DomainModel.CheckRequestsAvailability();
                _IsCalendarVisible.Value = await _DomainModel.GetCalendarAvailability();
                _IsColleagueVisible.Value = await _DomainModel.CheckColleaguesAvailability();
                _IsHourListVisible.Value = await _DomainModel.CheckHourListAvailability();
                _IsFlexVisible.Value = await _DomainModel.CheckFlexAvailability();
                // The task check queries calendar availability again itself, so its result does
                // not rely on the calendar flag set just above.
                _IsTaskVisible.Value = await _DomainModel.GetTaskAvailabilityAsync();
                _IsWorkbookVisible.Value = await _DomainModel.CheckWorkbookAvailabilityAsync();
            });
        }

        #region Properties

        public bool IsAvailabilityVisible => _IsAvailabilityVisible.Value;
        public bool IsAvailableShiftVisible => _IsAvailableShiftVisible.Value;
        public bool IsBankVisible => _IsBankVisible.Value;
        public bool IsRequestsVisible => _IsRequestsVisible.Value;
        public bool IsCalendarVisible => _IsCalendarVisible.Value;
        public bool IsHourListVisible => _IsHourListVisible.Value;
        public bool IsColleagueVisible => _IsColleagueVisible.Value;
        public bool IsFlexVisible => _IsFlexVisible.Value;
        public bool IsTaskVisible => _IsTaskVisible.Value;
        public bool IsWorkbookVisible => _IsWorkbookVisible.Value;
        /// <summary>
        /// Overrides the base page's status bar color with this shell's own value.
        /// </summary>
        public override Color StatusBarColor => _StatusBarColor.Value;

        #endregion Properties

        #region Subscribers

        /// <summary>
        /// The message content is not read; the message only triggers a fresh query.
        /// </summary>
        public async void Notify(CalendarAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
            {
                _IsCalendarVisible.Value = await _DomainModel.GetCalendarAvailability();
                _IsTaskVisible.Value = await _DomainModel.GetTaskAvailabilityAsync(); //due to rights information about available calendar is inside task ability information. Calendar ability has to be fetched first.
            });
        }

        /// <summary>
        /// This handler and the ones below each query again only the single flag their message
        /// concerns.
        /// </summary>
        public async void Notify(AvailabilityAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsAvailabilityVisible.Value = await _DomainModel.GetAvailabilityRegistrationAvailability());
        }

        public async void Notify(AvailableShiftsAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsAvailableShiftVisible.Value = await _DomainModel.CheckAvailableShiftsAvailability());
        }

        public async void Notify(BanksAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsBankVisible.Value = await _DomainModel.CheckBankListAvailability());
        }

        public async void Notify(RequestsAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsRequestsVisible.Value = await _DomainModel.CheckRequestsAvailability());
        }

        public async void Notify(ColleaguesAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsColleagueVisible.Value = await _DomainModel.CheckColleaguesAvailability());
        }

        public async void Notify(HourListAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsHourListVisible.Value = await _DomainModel.CheckHourListAvailability());
        }

        /// <summary>
        /// Repeats the whole workbook check, including the department code lookup in the default
        /// values.
        /// </summary>
        public async void Notify(WorkbookAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsWorkbookVisible.Value = await _DomainModel.CheckWorkbookAvailabilityAsync());
        }

        public async void Notify(FlexitimeAvailabilityChangedMessage message)
        {
            await InvokeOnMainThreadAsync(async () =>
                _IsFlexVisible.Value = await _DomainModel.CheckFlexAvailability());
        }

        #endregion Subscribers

        /// <summary>
        /// Calls the base handler first, then recomputes every flag. Because the method is async
        /// void, it returns to its caller before the checks finish.
        /// </summary>
        protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
        {
            base.OnDataRefreshRequest(refreshRequestReason);
            await UpdateVisibilityAsync();
        }

        /// <summary>
        /// Sets the color directly; unlike the flag updates, this write is not wrapped in
        /// InvokeOnMainThreadAsync.
        /// </summary>
        public void SetStatusBarColor(Color statusBarColor)
        {
            _StatusBarColor.Value = statusBarColor;
        }
        /// <summary>
        /// Passes the message's text, title and confirm text straight to AppDialogs.Alert, without
        /// InvokeOnMainThreadAsync.
        /// </summary>
        public void Notify(ShowConnectionRelatedAlertMessage message)
        {
            AppDialogs.Alert(message.Message, message.Title, message.ConfirmText);
        }
    }
}
