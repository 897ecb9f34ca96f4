/*
 * Drives the flexitime page. RefreshAsync runs when the view model is assigned and on every data
 * refresh request; it reads the feature settings, balance, clock status and history, and flattens
 * the history into date headers, each followed by that day's periods. Clocking in or out sends the
 * stamp, adding the picked time and its comment only when a time was picked. A returned stamp id
 * clears the picked time, starts a background poll for that stamp's report and publishes the new
 * clock status. The poll publishes the report, then either shows the error or publishes the
 * calculated balance.
 */
using LanreRix.Constants;
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Windows;
using Microsoft.Maui.Graphics;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Helper;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Flexitime;
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Flex.ViewModels;

/// <summary>
///     Flexitime: the balance, the last stamp, clocking in and out (at another time than now with a comment, where the
///     company allows it) and the history of clocked periods. After a stamp the flex poll waits for its report.
/// </summary>
public sealed class CustomizedFlexViewModel : AppPageViewModel
{
    /// <summary>
    /// The history spans from this many days before today up to the start of tomorrow.
    /// </summary>
    private const int _HistoryDays = 30;
    /// <summary>
    /// Passed to GetHistory along with page 1; one request is made, so only what that single call
    /// returns is shown.
    /// </summary>
    private const int _HistoryPageSize = 100;

    private readonly IFlexitimeService _FlexitimeService;
    private readonly IConfigService _ConfigService;
    private readonly IBackgroundTaskService _BackgroundTaskService;

    private readonly IProperty<double?> _FlexBalance;
    private readonly IProperty<ClockStatusModel> _ClockStatus;
    private readonly IProperty<TimeSpan> _Now;
    /// <summary>
    /// Null while no time is picked; the value, null or not, goes unchanged to ClockIn or ClockOut.
    /// </summary>
    private readonly IProperty<TimeSpan?> _SelectedTime;
    /// <summary>
    /// True only when feature settings were read and FlexitimeStrict is false; it gates
    /// SetTimeCommand.
    /// </summary>
    private readonly IProperty<bool> _TimeChangeAllowed;
    private readonly IProperty<int> _CommentMinLength;
    private readonly IProperty<string> _Comment;
    private readonly IReadableProperty<bool> _HasPositiveFlexBalance;
    private readonly IReadableProperty<string> _ClockButtonText;
    private readonly IReadableProperty<string> _FlexTimeStamp;
    private readonly IReadableProperty<int> _SegmentButtonIndex;
    private readonly IReadableProperty<TimeSpan> _CurrentTime;
    private readonly IReadableProperty<bool> _ClearCommandAvailable;
    private readonly IReadableProperty<bool> _IsCommentValid;
    private readonly IReadableProperty<Color> _CommentColor;
    private readonly IListProperty<object> _FlexPeriods;

    public CustomizedFlexViewModel(IFlexitimeService flexitimeService, IConfigService configService, IBackgroundTaskService backgroundTaskService)
        : base(null)
    {
        _FlexitimeService = flexitimeService ?? throw new ArgumentNullException(nameof(flexitimeService));
        _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
        _BackgroundTaskService = backgroundTaskService ?? throw new ArgumentNullException(nameof(backgroundTaskService));

        _FlexBalance = Property<double?>(nameof(FlexBalance));
        _ClockStatus = Property<ClockStatusModel>("ClockStatus");
        _Now = Property("Now", CurrentTimeOfDay());
        _SelectedTime = Property<TimeSpan?>("SelectedTime");
        _TimeChangeAllowed = Property(nameof(VisibleTimeChange), false);
        _CommentMinLength = Property(nameof(CommentMinLength), 0);
        _Comment = Property<string>(nameof(Comment));
        _FlexPeriods = List<object>(nameof(FlexPeriods));

        // A balance not yet loaded counts as zero, so it shows as positive.
        _HasPositiveFlexBalance = Computed(nameof(HasPositiveFlexBalance), () => (_FlexBalance.Value ?? 0) >= 0);
        // Any status other than clocked in or out, or no status at all, gives an empty button
        // text.
        _ClockButtonText = Computed(nameof(ClockButtonText), () => _ClockStatus.Value?.DirectionStatusEntity switch
        {
            DirectionStatus.ClockedIn => AppLocalization.Term_Flex_In,
            DirectionStatus.ClockedOut => AppLocalization.Term_Flex_Out,
            _ => string.Empty
        });
        // The timestamp uses the "g" format (short date and short time) of the current culture,
        // and shows only for a clocked-in or clocked-out status.
        _FlexTimeStamp = Computed(nameof(FlexTimeStamp), () => _ClockStatus.Value?.DirectionStatusEntity is DirectionStatus.ClockedIn or DirectionStatus.ClockedOut
            ? _ClockStatus.Value.Timestamp?.ToString("g") ?? string.Empty
            : string.Empty);
        // 1 when clocked in; 0 for every other status, including no status.
        _SegmentButtonIndex = Computed(nameof(SegmentButtonIndex), () => _ClockStatus.Value?.DirectionStatusEntity == DirectionStatus.ClockedIn ? 1 : 0);
        // A picked time takes the place of the current time.
        _CurrentTime = Computed(nameof(CurrentTime), () => _SelectedTime.Value ?? _Now.Value);
        _ClearCommandAvailable = Computed(nameof(ClearCommandAvailable), () => _SelectedTime.Value.HasValue);
        // The length rule applies only while a time is picked. With a minimum of 10, "  too short
        // " trims to 9 characters and fails; with no picked time, any comment passes.
        _IsCommentValid = Computed("IsCommentValid", () => !_SelectedTime.Value.HasValue || (_Comment.Value?.Trim().Length ?? 0) >= _CommentMinLength.Value);
        _CommentColor = Computed(nameof(CommentColor), () => _IsCommentValid.Value ? GalbemexColors.Black : GalbemexColors.Red);

        // Both clock commands stay disabled while a progress scope is running or the comment is
        // too short.
        ClockInCommand = Command(nameof(ClockInCommand), () => ClockAsync(true), () => !IsWorking && _IsCommentValid.Value);
        ClockOutCommand = Command(nameof(ClockOutCommand), () => ClockAsync(false), () => !IsWorking && _IsCommentValid.Value);
        // The prompt opens at the time now shown, and whatever the user chooses becomes the picked
        // time.
        SetTimeCommand = Command(nameof(SetTimeCommand), () => AppDialogs.TimePrompt(CurrentTime, time => _SelectedTime.Value = time), () => _TimeChangeAllowed.Value);
        ClearTimeCommand = Command(nameof(ClearTimeCommand), ClearTime);
    }

    public double? FlexBalance => _FlexBalance.Value;

    public bool HasPositiveFlexBalance => _HasPositiveFlexBalance.Value;

    public string ClockButtonText => _ClockButtonText.Value;

    public string FlexTimeStamp => _FlexTimeStamp.Value;

    public int SegmentButtonIndex => _SegmentButtonIndex.Value;

    public TimeSpan CurrentTime => _CurrentTime.Value;

    public bool ClearCommandAvailable => _ClearCommandAvailable.Value;

    public bool VisibleTimeChange => _TimeChangeAllowed.Value;

    /// <summary>
    /// The comment field shows only while a time is picked, exactly when the clear button does.
    /// </summary>
    public bool CommentAvailable => _ClearCommandAvailable.Value;

    public int CommentMinLength => _CommentMinLength.Value;

    public string Comment
    {
        get => _Comment.Value;
        set => _Comment.Value = value;
    }

    public Color CommentColor => _CommentColor.Value;

    public Color CommentPlaceholderColor => GalbemexColors.GalbemexWarmGray;

    public IList<object> FlexPeriods => _FlexPeriods;

    public ICommand ClockInCommand { get; }

    public ICommand ClockOutCommand { get; }

    public ICommand SetTimeCommand { get; }

    public ICommand ClearTimeCommand { get; }

    public override Task OnViewModelAssigned() => RefreshAsync();

    public override void OnPageAppearing()
    {
        // Reads the time again so a page that returns after a while does not offer a stale time.
        _Now.Value = CurrentTimeOfDay();
    }

    protected override async void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
        await RefreshAsync();
    }

    /// <summary>
    /// Drops seconds: at 14:37:52 this gives 14:37.
    /// </summary>
    private static TimeSpan CurrentTimeOfDay() => TimeSpan.FromMinutes(Math.Floor(DateTime.Now.TimeOfDay.TotalMinutes));

    /// <summary>
    /// Both are cleared together, so the next stamp uses the current time and no comment.
    /// </summary>
    private void ClearTime()
    {
        _SelectedTime.Value = null;
        _Comment.Value = null;
    }

    private async Task RefreshAsync()
    {
        await ProgressScopeAsync(async () =>
        {
            var featureSettings = await _ConfigService.GetFeatureSettingsAsync(CancellationToken.None);
            // A null settings object fails the pattern, so changing the time is then not allowed.
            _TimeChangeAllowed.Value = featureSettings is { FlexitimeStrict: false };
            // Without settings the minimum is 0, and any comment, even an empty one, passes.
            _CommentMinLength.Value = featureSettings?.FlexitimeCommentLength ?? 0;
            _Now.Value = CurrentTimeOfDay();
            _FlexBalance.Value = await _FlexitimeService.GetBalanceAsync(CancellationToken.None);
            _ClockStatus.Value = await _FlexitimeService.GetClockStatusAsync(CancellationToken.None);

            // The history is fetched only when the service reports it as available; otherwise the
            // list is emptied.
            var periods = await _FlexitimeService.IsFlexHistoryAvailable(CancellationToken.None)
                ? await _FlexitimeService.GetHistory(DateTime.Today.AddDays(-_HistoryDays), DateTime.Today.AddDays(1), _HistoryPageSize, 1, CancellationToken.None)
                : Enumerable.Empty<FlexPeriodModel>();
            var entries = new List<object>();
            // Days come newest first, with each day's periods oldest first. Periods clocked in on
            // Mon 08:00, Mon 13:00 and Tue 09:00 give: Tue header, 09:00, Mon header, 08:00,
            // 13:00. A null result counts as no periods.
            foreach (var day in (periods ?? Enumerable.Empty<FlexPeriodModel>()).OrderByDescending(period => period.ClockedIn).GroupBy(period => period.ClockedIn.Date))
            {
                entries.Add(new FlexDateHeaderViewModel(day.Key));
                entries.AddRange(day.OrderBy(period => period.ClockedIn).Select(period => new FlexPeriodViewModel(period)));
            }

            // The shown list is replaced only after every entry has been built.
            _FlexPeriods.Clear();
            _FlexPeriods.AddRange(entries);
        });
    }

    private async void ClockAsync(bool clockIn)
    {
        // Stays null unless the call inside the progress scope sets it; a null result leaves the
        // picked time, comment and poll untouched.
        string stampId = null;
        await ProgressScopeAsync(async () =>
        {
            var time = _SelectedTime.Value;
            // A comment is sent only together with a picked time; typed text without a picked time
            // is dropped.
            var comment = time.HasValue ? _Comment.Value : null;
            stampId = clockIn
                ? await _FlexitimeService.ClockIn(time, comment, CancellationToken.None)
                : await _FlexitimeService.ClockOut(time, comment, CancellationToken.None);
        });

        if (stampId is null)
        {
            return;
        }

        // After a stamp the picked time is cleared, the poll is started and the status read after
        // the stamp is broadcast on the message bus.
        ClearTime();
        StartFlexPoll(stampId);
        var clockStatus = await _FlexitimeService.GetClockStatusAsync(CancellationToken.None);
        Bus.Default.Publish(new FlexClockStatusUpdatedMessage(clockStatus));
    }

    /// <summary>
    /// Only one flex poll is kept: an earlier poll's task is unregistered before this stamp's poll
    /// is registered.
    /// </summary>
    private void StartFlexPoll(string stampId)
    {
        if (_BackgroundTaskService.HasExistingTask<FlexPollBackgroundTask>())
        {
            _BackgroundTaskService.UnregisterTask<FlexPollBackgroundTask>();
        }

        _BackgroundTaskService.RegisterTask(new FlexPollBackgroundTask(() => PollReport(stampId)));
    }

    /// <summary>
    /// Runs each time the background task invokes it. It returns early while the report is missing
    /// or pending, or once no poll task is registered.
    /// </summary>
    private async void PollReport(string stampId)
    {
        var report = await _FlexitimeService.GetReportAsync(stampId, CancellationToken.None);
        if (report is null || report.Status == ActionStatus.Pending || !_BackgroundTaskService.HasExistingTask<FlexPollBackgroundTask>())
        {
            return;
        }

        // A final report stops the poll before its outcome is published.
        _BackgroundTaskService.UnregisterTask<FlexPollBackgroundTask>();
        Bus.Default.Publish(new FlexReportUpdatedMessage(report));
        // A failed stamp shows the text for its error code and publishes no balance; any other
        // final status publishes the report's calculated balance.
        if (report.Status == ActionStatus.Failed)
        {
            AppDialogs.Alert(FlexErrorCodeHelper.GetErrorText(report.ErrorCode), AppLocalization.Term_Flex, AppLocalization.Command_Close);
            return;
        }

        Bus.Default.Publish(new FlexBalanceUpdatedMessage(report.CalculatedBalance));
    }
}
