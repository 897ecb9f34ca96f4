/*
 * Authenticates the user by fingerprint or face recognition. The method comes either from the
 * saved pin-code biometric option or from the caller. Before any prompt, the code checks that the
 * device has the hardware and that the current company allows the method; if either check fails,
 * it returns a result code and shows no prompt. The prompt's cancellation source is held in a
 * field while the prompt runs, so TryCancel can stop it from elsewhere. On iOS, a previously
 * denied permission raises an alert before the result comes back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LanreRix.Resources;
using LanreRix.UI.Windows;
using Microsoft.Maui.Devices;
using Galbemex.Wfm.LanreRix.Logic.Constants;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;

namespace LanreRix.Services.Biometry
{
    public sealed class BiometricVerificationService : IBiometricVerificationService
    {
        private readonly IBiometricDeviceProvider _BiometricDeviceProvider;
        private readonly IBiometricAvailabilityService _BiometricAvailabilityService;
        private readonly IPinCodeSettings _PinCodeSettings;

        /// <summary>
        /// Set only while a device prompt is being awaited and reset to null afterwards, so
        /// TryCancel does nothing between prompts. Both prompt methods write to this field, so a
        /// prompt started while another runs replaces the source that TryCancel would cancel.
        /// </summary>
        private CancellationTokenSource? _CancellationTokenSource;

        public BiometricVerificationService(
            IBiometricDeviceProvider biometricDeviceProvider,
            IPinCodeSettings pinCodeSettings,
            IBiometricAvailabilityService biometricAvailabilityService)
        {
            _BiometricDeviceProvider = biometricDeviceProvider ?? throw new ArgumentNullException(nameof(biometricDeviceProvider));
            _PinCodeSettings = pinCodeSettings ?? throw new ArgumentNullException(nameof(pinCodeSettings));
            _BiometricAvailabilityService = biometricAvailabilityService ?? throw new ArgumentNullException(nameof(biometricAvailabilityService));
        }

        /// <summary>
        /// Not an async method, so with option None the mapping throws InvalidOperationException
        /// straight from this call rather than through a faulted task.
        /// </summary>
        public Task<BiometricAuthenticationResult?> AuthenticateAsync(CancellationToken cancellationToken)
            => AuthenticateBiometricMethodAsync(GetBiometricMethod(_PinCodeSettings.GetBiometricOption()), cancellationToken);

        /// <summary>
        /// Pairs the requested method with its outcome, so the caller learns the method even when a
        /// check failed, e.g. Fingerprint with HardwareUnavailable. The iOS alert is awaited first,
        /// so the task completes only after that alert is closed.
        /// </summary>
        public async Task<BiometricAuthenticationResult?> AuthenticateBiometricMethodAsync(BiometricMethods biometricMethod, CancellationToken cancellationToken)
        {
            var authenticationResult = await GetBiometricAuthenticationResultAsync(biometricMethod, cancellationToken).ConfigureAwait(false);
            await HandleAccessToBiometricsPreviouslyDeniedAsync(authenticationResult);

            return new BiometricAuthenticationResult(biometricMethod, authenticationResult);
        }

        /// <summary>
        /// None has no method to map to; any value besides the three known options throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static BiometricMethods GetBiometricMethod(BiometricOptions biometricOption) => biometricOption switch
        {
            BiometricOptions.None => throw new InvalidOperationException(),
            BiometricOptions.Fingerprint => BiometricMethods.Fingerprint,
            BiometricOptions.FaceRecognition => BiometricMethods.FaceRecognition,
            _ => throw new ArgumentOutOfRangeException(nameof(biometricOption), biometricOption, null)
        };

        private async Task<VerificationResults> GetBiometricAuthenticationResultAsync(BiometricMethods biometricMethod, CancellationToken cancellationToken)
            => biometricMethod switch
            {
                BiometricMethods.Fingerprint => await GetFingerprintAuthenticationResultAsync(cancellationToken),
                BiometricMethods.FaceRecognition => await GetFaceRecognitionAuthenticationResultAsync(cancellationToken),
                _ => throw new ArgumentOutOfRangeException(nameof(biometricMethod), biometricMethod, null)
            };

        /// <summary>
        /// Hardware is checked before the company setting, so a device without the sensor returns
        /// HardwareUnavailable without the company call. The caller's token reaches only the
        /// company check; the prompt itself is stopped through TryCancel.
        /// </summary>
        private async Task<VerificationResults> GetFaceRecognitionAuthenticationResultAsync(CancellationToken cancellationToken)
        {
            if (!await _BiometricAvailabilityService.GetIsFaceRecognitionHardwareAvailableAsync())
            {
                return VerificationResults.HardwareUnavailable;
            }

            var isFaceRecognitionAllowed = await _BiometricAvailabilityService.GetFaceRecognitionIsAllowedByCurrentCompanyAsync(cancellationToken);

            if (!isFaceRecognitionAllowed)
            {
                return VerificationResults.ConfigurationUnavailable;
            }

            return await GetFaceRecognitionVerificationResultAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Same order as face recognition: hardware, then company permission, then the prompt.
        /// </summary>
        private async Task<VerificationResults> GetFingerprintAuthenticationResultAsync(CancellationToken cancellationToken)
        {
            if (!await _BiometricAvailabilityService.GetIsFingerprintHardwareAvailableAsync())
            {
                return VerificationResults.HardwareUnavailable;
            }

            var isFingerprintAllowed = await _BiometricAvailabilityService.GetFingerprintIsAllowedByCurrentCompanyAsync(cancellationToken);

            if (!isFingerprintAllowed)
            {
                return VerificationResults.ConfigurationUnavailable;
            }

            return await GetFingerprintVerificationResultAsync();
        }

        /// <summary>
        /// Prompts directly, skipping the hardware and company checks and the iOS denied-access
        /// alert.
        /// </summary>
        public Task<VerificationResults> VerifyBiometricMethodAsync(BiometricMethods biometricMethod)
            => biometricMethod switch
            {
                BiometricMethods.Fingerprint => GetFingerprintVerificationResultAsync(),
                BiometricMethods.FaceRecognition => GetFaceRecognitionVerificationResultAsync(),
                _ => throw new ArgumentOutOfRangeException(nameof(biometricMethod), biometricMethod, null),
            };

        private async Task<VerificationResults> GetFaceRecognitionVerificationResultAsync()
        {
            // A fresh source is made for each prompt, so a cancellation of an earlier prompt does
            // not carry over.
            _CancellationTokenSource = new CancellationTokenSource();

            var result = await _BiometricDeviceProvider.AuthenticateAsync(
                string.Format(AppLocalization.Biometric_LogOnApp, AppConstants.AppName),
                AppLocalization.Login_FaceRecognition,
                _CancellationTokenSource.Token);

            // Cleared after the prompt returns, so a later TryCancel does not target a finished
            // prompt.
            _CancellationTokenSource = null;

            return result;
        }

        private async Task<VerificationResults> GetFingerprintVerificationResultAsync()
        {
            _CancellationTokenSource = new CancellationTokenSource();

            var result = await _BiometricDeviceProvider.AuthenticateAsync(
                    string.Format(AppLocalization.Biometric_LogOnApp, AppConstants.AppName),
                    AppLocalization.Login_Fingerprint,
                    _CancellationTokenSource.Token);

            _CancellationTokenSource = null;

            return result;
        }

        private async Task HandleAccessToBiometricsPreviouslyDeniedAsync(VerificationResults result)
        {
            // The alert appears only on iOS with the AccessToBiometricsPreviouslyDenied result;
            // every other platform or result returns at once.
            if (DeviceInfo.Platform != DevicePlatform.iOS || result != VerificationResults.AccessToBiometricsPreviouslyDenied)
            {
                return;
            }

            await AppDialogs.DisplayAlert(AppLocalization.FaceID_Access_Title ?? string.Empty,
                AppLocalization.FaceID_Access_Description ?? string.Empty,
                AppLocalization.FaceID_Access_NotNow,
                AppLocalization.FaceID_Access_OpenSettings ?? string.Empty);
        }

        public void TryCancel()
        {
            // The null-conditional makes this a no-op when no prompt is running.
            _CancellationTokenSource?.Cancel();
        }
    }
}
