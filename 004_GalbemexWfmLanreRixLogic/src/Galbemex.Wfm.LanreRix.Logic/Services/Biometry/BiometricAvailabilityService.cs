/*
 * Answers whether fingerprint and face recognition can be offered, combining device hardware
 * checks with per-company permission flags stored on accounts. For the current company, a resumed
 * session trusts the flag already stored on the selected account plus the user's chosen biometric
 * option. Any other state fetches feature settings from the config service and writes the fresh
 * flag back to the selected account, so later existing-session checks see it. Flags left null
 * count as allowed.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Biometry
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Galbemex.Wfm.LanreRix.Logic.Config;
    using Galbemex.Wfm.LanreRix.Logic.Config.Models;
    using Galbemex.Wfm.LanreRix.Logic.Enums;
    using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
    using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
    using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
    using Galbemex.Wfm.LanreRix.ServiceLayer;
    using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

    public sealed class BiometricAvailabilityService : IBiometricAvailabilityService
    {
        private readonly IBiometricDeviceProvider _BiometryProvider;
        private readonly IConfigService _ConfigService;
        private readonly IAppStates _AppStates;
        private readonly IPinCodeSettings _PinCodeSettings;
        private readonly IAccountService _AccountService;
        /// <summary>
        /// A second IPinCodeSettings dependency; the fingerprint check reads this one and the face
        /// check reads _PinCodeSettings.
        /// </summary>
        private readonly IPinCodeSettings _PinCodeService;

        public BiometricAvailabilityService(
            IBiometricDeviceProvider biometryProvider,
            IConfigService configService,
            IAppStates appStates,
            IPinCodeSettings pinCodeSettings,
            IAccountService accountService,
            IPinCodeSettings pinCodeService)
        {
            _BiometryProvider = biometryProvider ?? throw new ArgumentNullException(nameof(biometryProvider));
            _ConfigService = configService ?? throw new ArgumentNullException(nameof(configService));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _PinCodeSettings = pinCodeSettings ?? throw new ArgumentNullException(nameof(pinCodeSettings));
            _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
            _PinCodeService = pinCodeService ?? throw new ArgumentNullException(nameof(pinCodeService));
        }

        /// <inheritdoc />
        public Task<bool> GetIsFingerprintHardwareAvailableAsync()
        {
            return _BiometryProvider.GetIsFingerprintAvailableAsync();
        }

        /// <inheritdoc />
        public Task<bool> GetIsFaceRecognitionHardwareAvailableAsync()
        {
            // Face availability is a synchronous provider property wrapped in a completed task.
            return Task.FromResult(_BiometryProvider.IsFaceRecognitionAvailable);
        }

        /// <inheritdoc />
        public async Task<bool> GetFingerprintIsAllowedByCurrentCompanyAsync(CancellationToken cancellationToken)
        {
            var currentCompanyAllowsFingerprint = _AccountService.GetSelectedAccount().CompanyAllowsFingerprint;

            if (_AppStates.CurrentState == AppState.ExistingSession)
            {
                // A null flag passes; only an explicit false blocks, and the user must also have
                // picked fingerprint as their biometric option.
                return currentCompanyAllowsFingerprint != false &&
                       _PinCodeService.GetBiometricOption() == BiometricOptions.Fingerprint;
            }

            // If the fetch throws, including on cancellation, the selected account is not updated.
            var featureSettings = await _ConfigService.GetFeatureSettingsAsync(cancellationToken).ConfigureAwait(false);
            var companyAllowsFingerprint = featureSettings.AllowFingerprint;
            _AccountService.UpdateSelectedAccountInformation(account => account.CompanyAllowsFingerprint = companyAllowsFingerprint);

            // Developer mode allows fingerprint even when the company setting forbids it.
            return _AppStates.CurrentState == AppState.StartedDeveloperMode || companyAllowsFingerprint;
        }

        /// <inheritdoc />
        public bool GetFingerprintIsAllowedByAnyAccount()
        {
            // Accounts whose flag was never stored count as allowing; an empty account list yields
            // false.
            return _AccountService.AvailableAccounts.Any(
                account => account.CompanyAllowsFingerprint.GetValueOrDefault(true));
        }

        /// <inheritdoc />
        public bool GetFaceRecognitionIsAllowedByAnyAccount()
        {
            return _AccountService.AvailableAccounts.Any(
                account => account.CompanyAllowsFaceRecognition.GetValueOrDefault(true));
        }

        /// <inheritdoc />
        public async Task<bool> GetFaceRecognitionIsAllowedByCurrentCompanyAsync(CancellationToken cancellationToken)
        {
            var currentCompanyAllowsFaceRecognition = _AccountService.GetSelectedAccount().CompanyAllowsFaceRecognition;

            if (_AppStates.CurrentState == AppState.ExistingSession)
            {
                // Same rule as fingerprint: null passes, false blocks, and FaceRecognition must be
                // the chosen option.
                return currentCompanyAllowsFaceRecognition != false &&
                       _PinCodeSettings.GetBiometricOption() == BiometricOptions.FaceRecognition;
            }

            var featureSettings = await _ConfigService.GetFeatureSettingsAsync(cancellationToken).ConfigureAwait(false);
            var companyAllowsFaceRecognition = featureSettings.AllowFaceRecognition;
            _AccountService.UpdateSelectedAccountInformation(account => account.CompanyAllowsFaceRecognition = companyAllowsFaceRecognition);

            // Here the override state is Demo, not StartedDeveloperMode as in the fingerprint
            // check.
            return _AppStates.CurrentState == AppState.Demo || companyAllowsFaceRecognition;
        }
    }
}
