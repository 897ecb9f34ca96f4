/*
 * Backs the user settings page by passing calls through to injected services for accounts, PIN
 * code, biometrics, analytics, configuration, navigation and stored app settings. The constructor
 * null-checks all thirteen dependencies, so every later call can use them without checks. The
 * settings properties hold no local copy and read or write the settings service on each access.
 * Local logic is limited to formatting the version text, checking an account's API before use, and
 * building and validating the startup page list from the current Shell's menu items; the startup
 * page setter depends on that list.
 */
using LanreRix.ExtensionMethods;
using LanreRix.Services.ClientAccess;
using LanreRix.Services.Navigation;
using LanreRix.Services.Settings;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Config.Models;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.Logic.Services.Ping;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;

namespace LanreRix.UI.Pages.UserSettings.DomainModels
{
    /// <summary>
    /// Domain model for UserSettingsPage.
    /// </summary>
    public sealed class UserSettingsDomainModel
    {
        #region Declarations (fields)

        private readonly IClientAccessService _ClientAccessService;
        private readonly IAccountService _AccountService;
		private readonly IAnalyticsService _AnalyticsService;
		private readonly IAppSettingsService _SettingsService;
        private readonly IPinCodeSettings _PinCodeSettings;
        private readonly IBiometricAvailabilityService _BiometricAvailabilityService;
        private readonly IAuthenticationService _AuthenticationService;
        private readonly IConfigService _ConfigService;
        private readonly IAppVersionProvider _AppVersionProvider;
        private readonly IBiometricVerificationService _BiometricVerificationService;
        private readonly IAppStates _AppStates;
        private readonly IAppNavigationFlowService _AppNavigationFlowService;
        private readonly IPingService _PingDataService;

        #endregion Declarations (fields)

        #region Constructor

        /// <summary>
        /// Constructor with dependencies.
        /// </summary>
        public UserSettingsDomainModel(
            IAppSettingsService settingsService,
            IConfigService configService,
            IAppVersionProvider appVersionProvider,
            IAccountService accountService,
            IAnalyticsService analyticsService,
            IClientAccessService clientAccessService,
            IPinCodeSettings pinCodeSettings,
            IBiometricAvailabilityService biometricAvailabilityService,
            IAuthenticationService authenticationService,
            IBiometricVerificationService biometricVerificationService,
            IAppStates appStates,
            IAppNavigationFlowService appNavigationFlowService,
            IPingService pingDataService)
        {
            // Each dependency is checked before assignment, so construction fails at once with an
            // ArgumentNullException naming the missing parameter rather than failing later in a
            // page action.
            _ClientAccessService = clientAccessService ?? throw new System.ArgumentNullException(nameof(clientAccessService));
            _AccountService = accountService ?? throw new System.ArgumentNullException(nameof(accountService));
            _AnalyticsService = analyticsService ?? throw new System.ArgumentNullException(nameof(analyticsService));
            _PinCodeSettings = pinCodeSettings ?? throw new System.ArgumentNullException(nameof(pinCodeSettings));
            _BiometricAvailabilityService = biometricAvailabilityService ?? throw new System.ArgumentNullException(nameof(biometricAvailabilityService));
            _AuthenticationService = authenticationService ?? throw new System.ArgumentNullException(nameof(authenticationService));
            _BiometricVerificationService = biometricVerificationService ?? throw new System.ArgumentNullException(nameof(biometricVerificationService));
            _AppStates = appStates ?? throw new System.ArgumentNullException(nameof(appStates));
            _AppNavigationFlowService = appNavigationFlowService ?? throw new System.ArgumentNullException(nameof(appNavigationFlowService));
            _PingDataService = pingDataService ?? throw new System.ArgumentNullException(nameof(pingDataService));
            _SettingsService = settingsService ?? throw new System.ArgumentNullException(nameof(settingsService));
            _ConfigService = configService ?? throw new System.ArgumentNullException(nameof(configService));
            _AppVersionProvider = appVersionProvider ?? throw new System.ArgumentNullException(nameof(appVersionProvider));
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Reads and writes pass straight to the settings service with no caching, so a value
        /// changed elsewhere through that service is seen on the next get.
        /// </summary>
        public string SelectedCulture
		{
			get => _SettingsService.SelectedCulture;
			set => _SettingsService.SelectedCulture = value;
		}

		public bool AcceptedAnonymousLogging
		{
			get => _SettingsService.AcceptedAnonymousLogging;
			set => _SettingsService.AcceptedAnonymousLogging = value;
		}

		public bool AcceptedUserPolicyAgreement
		{
			get => _SettingsService.AcceptedUserPolicyAgreement;
			set => _SettingsService.AcceptedUserPolicyAgreement = value;
		}
        
        /// <summary>
        /// Shares the account service's sequence; IsAccountApAvailableAsync and the page both
        /// search this same source.
        /// </summary>
        public IEnumerable<IAppAccount> AvailableAccounts => _AccountService.AvailableAccounts;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Public entry point for the private formatter further down, which does the parsing and
        /// fallback.
        /// </summary>
        public string GetVersionNumber() => GetVersionNumberDisplayText();

        /// <summary>
        /// Returns the same value as the AcceptedAnonymousLogging getter.
        /// </summary>
        public bool GetAcceptedAnonymousLogging() => _SettingsService.AcceptedAnonymousLogging;

        public AppState GetCurrentState() => _AppStates.CurrentState;

        public bool GetPinCodeIsCreated() => _PinCodeSettings.GetPinCodeIsCreated();

        /// <summary>
        /// The flag is passed unchanged to the authentication service, which decides how it is used
        /// when creating the PIN code.
        /// </summary>
        public Task CreatePinCodeAsync(bool canBeClosedIfAllowed) => _AuthenticationService.CreateAsync(canBeClosedIfAllowed);

        public Task RemovePinCodeAsync(bool canBeClosedIfAllowed) => _AuthenticationService.RemoveAsync(canBeClosedIfAllowed);

        public BiometricOptions GetBiometricOption() => _PinCodeSettings.GetBiometricOption();

        public void SetBiometricMethod(BiometricOptions biometricOptions) => _PinCodeSettings.SetBiometricMethod(biometricOptions);

        public bool GetFaceRecognitionIsAllowedByAnyAccount() => _BiometricAvailabilityService.GetFaceRecognitionIsAllowedByAnyAccount();

        public Task<VerificationResults> VerifyBiometricMethodAsync(BiometricMethods biometricMethods) => _BiometricVerificationService.VerifyBiometricMethodAsync(biometricMethods);

        public bool GetFingerprintIsAllowedByAnyAccount() => _BiometricAvailabilityService.GetFingerprintIsAllowedByAnyAccount();

        public void LogEvent(string eventId, string paramName, string value) => _AnalyticsService.LogEvent(eventId, paramName, value);

        public void ForceRefreshLoggingSettings() => _AnalyticsService.ForceRefreshLoggingSettings();

        public Task<FeatureSettings> GetFeatureSettingsAsync(CancellationToken cancellationToken) => _ConfigService.GetFeatureSettingsAsync(cancellationToken);

        public Task LogoutAccountAsync(string accountGuid) => _AccountService.LogoutAccountAsync(accountGuid);

        public IAppAccount GetSelectedAccount() => _AccountService.GetSelectedAccount();

        public Task<bool> CheckClientAccessAsync(string baseUrl) => _ClientAccessService.CheckClientAccessAsync(baseUrl);

        public Task DisplayNoAccessAlert(string companyName) => _ClientAccessService.DisplayNoAccessAlert(companyName);
        
        /// <summary>
        /// Looks the account up by its Guid, then pings that account's on-premise URL; the result
        /// is the ping service's answer.
        /// </summary>
        public Task<bool> IsAccountApAvailableAsync(string accountGuid)
        {
            // String equality here is ordinal and case-sensitive, so a Guid differing only in
            // letter case is not found.
            var accountToLogInto = AvailableAccounts.FirstOrDefault(a => a.Guid == accountGuid);
            // An unknown Guid yields false at once without any network call; Task.FromResult keeps
            // the method non-async while matching the ping's return type.
            if (accountToLogInto is null) return Task.FromResult(false);
            return _PingDataService.PingWebApiAsync(accountToLogInto.OnPremiseUrl);
        }

        public Task ChangeSelectedAccountAsync(string accountGuid) => _AccountService.ChangeSelectedAccountAsync(accountGuid);

		public Task<bool> ChangePinCodeAsync() => _AuthenticationService.ChangePinCodeAsync();

		public Task<bool> GetIsFingerprintHardwareAvailableAsync() => _BiometricAvailabilityService.GetIsFingerprintHardwareAvailableAsync();

		public Task<bool> GetIsFaceRecognitionHardwareAvailableAsync() => _BiometricAvailabilityService.GetIsFaceRecognitionHardwareAvailableAsync();
		
		/// <summary>
		/// Gets the formatted version number string (major.minor).
		/// </summary>
		private string GetVersionNumberDisplayText()
		{
			// A null version becomes an empty string so TryParse gets a non-null input; it then
			// fails to parse and the name alone is returned.
			var appVersion = _AppVersionProvider.AppVersion ?? string.Empty;

			// Version.TryParse needs at least major and minor parts; for example "7" fails and
			// falls back to the bare short name.
			if (!Version.TryParse(appVersion, out var version))
			{
				return AppConstants.AppShortName;
			}

			var printVersion = version.ToString(2);
			return $"{AppConstants.AppShortName} v{printVersion}";
		}

		public Task GoToMainContentPageAsync() => _AppNavigationFlowService.GoToMainContentPageAsync();

        public IEnumerable<ShellContent> GetAvailableStartupPages()
        {
            // Routes listed here are never offered as startup pages; the settings page itself is
            // excluded.
            string[] excludedPages = ["UserSettingsPage"];

            // Materialized once so the filter below and Except reuse the same items without
            // calling GetAvailableMenuItems again.
            var menuItems = Shell.Current.GetAvailableMenuItems().ToList();

            // Deferred query; it runs only when Except enumerates it, against the list captured
            // above.
            var routesToExclude = menuItems.Where(p => excludedPages.Contains(p.Route));

            // Except uses the default equality comparer and also drops duplicate items, so the
            // result is a distinct set; it is evaluated lazily when the caller enumerates it.
            return menuItems.Except(routesToExclude);
        }

        public string GetSelectedStartupPage() => _SettingsService.SelectedStartupPage;

        /// <summary>
        /// Accepts only a route that is currently offered; anything else is ignored silently, with
        /// no exception and no change to the stored value.
        /// </summary>
        public void SetSelectedStartupPage(string selectedPageName)
        {
            // Null, empty or whitespace names leave the previously stored startup page untouched.
            if (string.IsNullOrWhiteSpace(selectedPageName))
            {
                return;
            }

            // The list is rebuilt from the Shell on each call, so validation reflects the menu
            // items available at that moment.
            var availablePages = GetAvailableStartupPages().Select(p => p.Route).ToHashSet();
            // For example "UserSettingsPage" is rejected here because GetAvailableStartupPages
            // excludes it, and a misspelled route is rejected the same way.
            if (availablePages.Contains(selectedPageName))
            {
                _SettingsService.SelectedStartupPage = selectedPageName;
            }
        }
        #endregion
    }
}
