/*
 * Decides which shell pages may be shown, mostly by forwarding to the page availability service.
 * The task and workbook checks also combine that answer with settings read from the config
 * service. Every check passes CancellationToken.None, so callers cannot cancel them. The shell
 * view model calls these methods during a full visibility update and again when a single
 * availability message arrives.
 */
using System.Threading;
using System.Threading.Tasks;
using LanreRix.Services.Availability;
using Galbemex.Wfm.LanreRix.Logic.Config;

namespace LanreRix.UI.MainShell.DomainModels
{
    public class AppShellDomainModel
    {
        #region DI

        private readonly IConfigService _ConfigService;
        private readonly IPageAvailability _PageAvailability;

        #endregion DI

        /// <summary>
        ///     Creates new instance of the AppShellDomainModel class.
        /// </summary>
        public AppShellDomainModel(IConfigService configService, IPageAvailability pageAvailability)
        {
            // Both dependencies are required; a null one throws here instead of on the first
            // check.
            _ConfigService = configService ?? throw new System.ArgumentNullException(nameof(configService));
            _PageAvailability = pageAvailability ?? throw new System.ArgumentNullException(nameof(pageAvailability));
        }

        public async Task<bool> GetTaskAvailabilityAsync()
        {
            // Both requests start before either is awaited, so they run at the same time.
            var calendarAvailabilityTask = _PageAvailability.CheckCalendarAvailability(CancellationToken.None);
            var featureSettingsTask = _ConfigService.GetFeatureSettingsAsync(CancellationToken.None);

            // WhenAll waits for both tasks and rethrows if either fails. Afterwards both are
            // complete, so awaiting the calendar task and reading Result do not block. Null
            // feature settings count as tasks turned off.
            await Task.WhenAll(calendarAvailabilityTask, featureSettingsTask);
            // If there are both calendar and tasks feature enabled in Galbemex Time then task page is visible
            return await calendarAvailabilityTask && featureSettingsTask.Result?.AllowShowTasks == true;
        }

        public Task<bool> GetCalendarAvailability()
        {
            return _PageAvailability.CheckCalendarAvailability(CancellationToken.None);
        }

        public Task<bool> CheckAvailableShiftsAvailability()
        {
            return _PageAvailability.CheckAvailableShiftsAvailability(CancellationToken.None);
        }

        public Task<bool> CheckColleaguesAvailability()
        {
            return _PageAvailability.CheckColleaguesAvailability(CancellationToken.None);
        }

        public Task<bool> CheckBankListAvailability()
        {
            return _PageAvailability.CheckBankListAvailability(CancellationToken.None);
        }

        public Task<bool> CheckRequestsAvailability()
        {
            return _PageAvailability.CheckRequestsAvailability(CancellationToken.None);
        }

        public Task<bool> CheckHourListAvailability()
        {
            return _PageAvailability.CheckHourListAvailability(CancellationToken.None);
        }

        /// <summary>
        /// Unlike the task check, these two awaits run one after the other. The workbook page is
        /// shown only when the service allows it and the default values have a non-empty department
        /// code; null default values hide it.
        /// </summary>
        public async Task<bool> CheckWorkbookAvailabilityAsync()
        {
            var workbookAvailability = await _PageAvailability.CheckWorkbookAvailability(CancellationToken.None);
            var defaultValues = await _ConfigService.GetDefaultValuesAsync(CancellationToken.None);

            return !string.IsNullOrEmpty(defaultValues?.DepartmentCode) && workbookAvailability;
        }

        public Task<bool> GetAvailabilityRegistrationAvailability()
        {
            return _PageAvailability.CheckAvailabilityRegistrationAvailability(CancellationToken.None);
        }

        public Task<bool> CheckFlexAvailability()
        {
            return _PageAvailability.CheckFlexAvailability(CancellationToken.None);
        }
    }
}
