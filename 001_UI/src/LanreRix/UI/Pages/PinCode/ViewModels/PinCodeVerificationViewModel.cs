/*
 * Verifies the user either by a typed PIN, checked against a stored SHA-256 hash through the
 * domain model, or by biometrics. Each change of the deferred PIN input is checked once it reaches
 * full length, and the result pulses a correct or wrong signal. A correct PIN or a verified
 * biometric marks the page verified, resets the persisted fail count and reports the result
 * through the domain model's page callback. From the third wrong PIN a persisted lockout timestamp
 * is set, and a dispatcher timer pulses _UpdateIsDelayed every 250 ms so the time-based computed
 * values re-evaluate. Biometric attempts run from one signal, pulsed on appearing, on assignment,
 * on resume or account change, and by the fingerprint command.
 */
using System;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;
using LanreRix.UI.Windows;
using LanreRix.UI.Pages.PinCode.DomainModels;
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Enums;
using LanreRix.UI.BaseClasses.ComponentModel;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.UI.Pages.PinCode.ViewModels;

public sealed class PinCodeVerificationViewModel : PinCodeBaseViewModel
{
    private readonly PinCodeVerificationDomainModel _DomainModel;

    private readonly IReadableProperty<bool> _IsDelayed;
    private readonly IProperty<bool> _IsVerified;
    private readonly IProperty<bool> _IsVerifying;
    private readonly IReadableProperty<bool> _IsInputVisible;
    private readonly IReadableProperty<bool> _ErrorMessageVisible;
    private readonly IReadableProperty<bool> _PinCodeWidgetEnabled;
    private readonly IProperty<VerificationResult> _PinCodeVerificationResult;

    private readonly IProperty<int> _PinCodeFailCount;
    private readonly IProperty<DateTime> _DelayUntilTimestamp;
    private readonly IProperty<DateTime> _DelayStartTimestamp;

    private readonly IReadableProperty<double> _DelayProgress;

    private readonly ISignal _CorrectPinCodeSignal;
    private readonly ISignal _WrongPinCodeSignal;
    /// <summary>
    /// Computed values that read DateTime.UtcNow register on this signal, because the clock cannot
    /// be observed; pulsing it is what makes IsDelayed and DelayProgress re-evaluate as time
    /// passes.
    /// </summary>
    private readonly ISignal _UpdateIsDelayed;
    private readonly ISignal _TryVerifyBiometricAuthenticationSignal;

    public PinCodeVerificationViewModel(PinCodeVerificationDomainModel domainModel, bool canBeClosed, bool ignoreTooManyAttemptsDelay, IOwnerContext? ownerContext = null)
        : base(domainModel, canBeClosed, ownerContext: ownerContext)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

        _CorrectPinCodeSignal = Signal();
        _WrongPinCodeSignal = Signal();
        _UpdateIsDelayed = Signal();
        _TryVerifyBiometricAuthenticationSignal = Signal();

        _PinCodeVerificationResult = Property(nameof(PinCodeVerificationResult), VerificationResult.Cancelled);
        _PinCodeFailCount = Property(nameof(PinCodeFailCount), _DomainModel.GetInvalidPinCodeFailCount());
        _DelayUntilTimestamp = Property(nameof(DelayUntil), _DomainModel.GetInvalidPinCodeDelayUntilTimestamp());
        // Starts at construction time, so a lockout already persisted when the page opens has its
        // progress measured from now, giving 1 at first.
        _DelayStartTimestamp = Property("", DateTime.UtcNow);
        _DelayProgress = Computed(nameof(DelayProgress), GetDelayProgress);

        _IsVerified = Property(nameof(IsVerified), false);
        _IsInputVisible = Computed(nameof(IsInputVisible), () => !_IsVerified.Value);
        // When ignoreTooManyAttemptsDelay is true, IsDelayed stays false whatever the stored
        // timestamp says.
        _IsDelayed = Computed(nameof(IsDelayed), () => !ignoreTooManyAttemptsDelay && GetIsDelayed());
        _IsVerifying = Property<bool>();

        _PinCodeWidgetEnabled = Computed(nameof(PinCodeWidgetEnabled), () => !IsWorking && !_IsDelayed.Value);
        _ErrorMessageVisible = Computed(nameof(ErrorMessageVisible), () => !string.IsNullOrEmpty(_ErrorMessage.Value));

        NavigateBackCommand = Command(nameof(NavigateBackCommand), NavigateBackCommandAction);
        NavigateToForgotPinCodePageCommand = Command(nameof(NavigateToForgotPinCodePageCommand), NavigateToForgotPinCodePageAction);
        ShowFingerprintDialogCommand = Command(nameof(ShowFingerprintDialogCommand), ShowBiometricDialogCommandActionAsync);

        WhenChanged(_DeferredPinCodeInput, HandlePinCodeInputChanged);
        WhenChanged(_CorrectPinCodeSignal, HandleCorrectPinCodeEntered);
        WhenChanged(_WrongPinCodeSignal, () => HandleWrongPinCodeEntered(ignoreTooManyAttemptsDelay));
        // The biometric attempt runs 250 ms after the signal fires rather than at once.
        WhenChanged([_TryVerifyBiometricAuthenticationSignal], Defer.FromMilliseconds(250), TryVerifyBiometricAuthenticationAsync);
    }

    private bool GetIsDelayed()
    {
        _UpdateIsDelayed.Register();
        return DateTime.UtcNow < _DelayUntilTimestamp.Value;
    }

    private double GetDelayProgress()
    {
        // Example: a 30 second lockout started at T, read at T+10 s, gives 1 - 10/30 ≈ 0.67; it
        // returns 0 once the lockout has passed.
        _UpdateIsDelayed.Register();

        var delayUntil = _DelayUntilTimestamp.Value;

        if (delayUntil < DateTime.UtcNow)
        {
            return 0;
        }

        var totalDelayInSeconds = (delayUntil - _DelayStartTimestamp.Value).TotalSeconds;
        var elapsedTimeInSeconds = (DateTime.UtcNow - _DelayStartTimestamp.Value).TotalSeconds;

        return 1 - (elapsedTimeInSeconds / totalDelayInSeconds);
    }

    private void HandlePinCodeInputChanged()
    {
        int inputLength = _DeferredPinCodeInput.Value.Length;

        // Typing again clears the previous wrong-PIN or lockout message.
        if (inputLength > 0)
        {
            _ErrorMessage.Value = null;
        }

        // Input arriving while the widget is disabled (working or locked out) is never checked,
        // even at full length.
        if (!_PinCodeWidgetEnabled.Value)
        {
            return;
        }

        // Shorter input is still being typed; only full-length input is verified.
        if (inputLength < PinCodeLength)
        {
            return;
        }

        if (IsPinCodeCorrect())
        {
            _CorrectPinCodeSignal.Pulse();
        }
        else
        {
            _WrongPinCodeSignal.Pulse();
        }
    }

    private void HandleCorrectPinCodeEntered()
    {
        // The lockout is checked again, since the signal may fire after a lockout has begun.
        if (_IsDelayed.Value)
        {
            return;
        }

        ProgressScope(() =>
        {
            _IsVerified.Value = true;
            _PinCodeVerificationResult.Value = VerificationResult.PinCode;
            _DomainModel.SetInvalidPinCodeFailCount(0);
            _DomainModel.ExecutePageCallbackAction(_PinCodeVerificationResult.Value);
        });
    }

    private void HandleWrongPinCodeEntered(bool ignoreTooManyAttemptsDelay)
    {
        // In this mode failures are neither counted nor persisted, so no lockout can build up.
        if (ignoreTooManyAttemptsDelay)
        {
            PinCodeValue = string.Empty;
            _ErrorMessage.Value = AppLocalization.Pincode_IncorrectPincode;
        }
        else
        {
            // The count is persisted so that a new view model starts from it, because the
            // constructor reads it back.
            _PinCodeFailCount.Value++;
            _DomainModel.SetInvalidPinCodeFailCount(_PinCodeFailCount.Value);

            PinCodeValue = string.Empty;
            _ErrorMessage.Value = AppLocalization.Pincode_IncorrectPincode;

            HandleInvalidPinCodeDelay();
        }
    }

    private void HandleInvalidPinCodeDelay()
    {
        // The first two failures only show the error; a lockout starts at the third.
        if (_PinCodeFailCount.Value < 3)
        {
            return;
        }

        var delayUntilTimestamp = GetDelayUntilTimestamp();

        _DomainModel.SetInvalidPinCodeDelayUntilTimestamp(delayUntilTimestamp);
        _DelayUntilTimestamp.Value = delayUntilTimestamp;
        // Setting the start here makes the progress denominator equal the full lockout length.
        _DelayStartTimestamp.Value = DateTime.UtcNow;

        StartDelayTimer();
    }

    private void StartDelayTimer()
    {
        // The timer is started only during an active lockout and only when a MAUI application
        // instance exists.
        if (!_IsDelayed.Value || Microsoft.Maui.Controls.Application.Current is not { } application)
        {
            return;
        }

        application.Dispatcher.StartTimer(TimeSpan.FromMilliseconds(250), () =>
        {
            // Pulsing first re-evaluates IsDelayed with the current time, so the returned value
            // stops the timer once the lockout has expired.
            _UpdateIsDelayed.Pulse();
            _ErrorMessage.Value = GetDelayErrorMessage();

            return _IsDelayed.Value;
        });
    }

    private DateTime GetDelayUntilTimestamp()
    {
        var pinCodeFailCount = _PinCodeFailCount.Value;

        // Below three failures this returns the current time, which means no lockout. Otherwise 3
        // failures give 30 seconds, 4 give one minute, and 5 or more give five minutes.
        if (pinCodeFailCount != 3 && pinCodeFailCount < 3)
        {
            return DateTime.UtcNow;
        }

        return pinCodeFailCount switch
        {
            3 => DateTime.UtcNow.AddSeconds(30),
            4 => DateTime.UtcNow.AddMinutes(1),
            _ => DateTime.UtcNow.AddMinutes(5),
        };
    }

    private string GetDelayErrorMessage()
    {
        // A negative remaining time returns an empty message, which also hides the error text. Up
        // to 30 seconds remaining always shows the 30-second text, and under a minute shows one
        // minute. Otherwise whole minutes are rounded up: 4 min 20 s remaining gives Minutes = 4
        // and shows 5.
        var remainingDelay = _DelayUntilTimestamp.Value - DateTime.UtcNow;

        if (remainingDelay.TotalSeconds < 0)
        {
            return string.Empty;
        }

        if (remainingDelay.TotalSeconds <= 30)
        {
            return string.Format(AppLocalization.PinCode_DelaySecondsPlural, 30);
        }

        if (remainingDelay.TotalMinutes < 1)
        {
            return string.Format(AppLocalization.PinCode_DelayMinutesSingular, 1);
        }

        return string.Format(AppLocalization.PinCode_DelayMinutesPlural, remainingDelay.Minutes + 1) ?? string.Empty;
    }

    public ICommand ShowFingerprintDialogCommand { get; }
    public ICommand NavigateToForgotPinCodePageCommand { get; }

    public VerificationResult PinCodeVerificationResult => _PinCodeVerificationResult.Value;
    public bool ErrorMessageVisible => _ErrorMessageVisible.Value;
    public bool PinCodeWidgetEnabled => _PinCodeWidgetEnabled.Value;
    public bool IsVerified => _IsVerified.Value;
    public bool IsInputVisible => _IsInputVisible.Value;
    public bool IsDelayed => _IsDelayed.Value;

    public ICommand NavigateBackCommand { get; }
    private int PinCodeFailCount => _PinCodeFailCount.Value;
    private DateTime DelayUntil => _DelayUntilTimestamp.Value;
    public double DelayProgress => _DelayProgress.Value;

    private bool IsPinCodeCorrect()
    {
        // Compares the deferred input, not the live field, with the hash stored in app settings.
        return _DomainModel.VerifySha256Hash(_DeferredPinCodeInput.Value, _DomainModel.GetAppSettingsPinCode());
    }

    private void NavigateToForgotPinCodePageAction()
    {
        _DomainModel.ShowForgottenPinCodePage();
    }

    /// <summary>
    /// Only pulses the signal, so button-triggered attempts take the same deferred, guarded path as
    /// automatic ones.
    /// </summary>
    public void ShowBiometricDialogCommandActionAsync()
    {
        _TryVerifyBiometricAuthenticationSignal.Pulse();
    }

    private async void TryVerifyBiometricAuthenticationAsync()
    {
        // Skips during a lockout or while an attempt is in progress, and when the domain model
        // reports the user is not unauthorized, allows PIN only, or has biometrics switched off.
        if (_IsDelayed.Value || _IsVerifying.Value || !_DomainModel.IsUnauthorized || _DomainModel.OnlyAllowPinCodeVerification || _DomainModel.GetBiometricOption() == BiometricOptions.Off)
        {
            return;
        }

        // Set before the await, so pulses that arrive meanwhile return at the guard instead of
        // starting a second prompt.
        _IsVerifying.Value = true;
        var biometricTcs = new TaskCompletionSource<bool>();

        var result = await _DomainModel.VerifyBiometricAuthenticationAsync();

        switch (result.VerificationResult)
        {
            // Only CannotCheck shows an alert; an unavailable sensor and any other outcome just
            // end the attempt quietly.
            case VerificationResults.CannotCheck:
            {
                AppDialogs.Alert(AppLocalization.Pincode_HardwareDisabled, AppLocalization.Pincode_TouchId, AppLocalization.Command_Confirm);
                biometricTcs.TrySetResult(false);
                break;
            }

            case VerificationResults.BiometricUnavailable:
            {
                biometricTcs.TrySetResult(false);
                break;
            }

            case VerificationResults.Verified:
            {
                // Mirrors the correct-PIN path, but the reported result names the biometric method
                // used.
                var verificationResult = VerificationMethod(result.BiometricMethod);

                _IsVerified.Value = true;
                _DomainModel.SetInvalidPinCodeFailCount(0);
                _PinCodeVerificationResult.Value = verificationResult;
                _DomainModel.ExecutePageCallbackAction(verificationResult);

                biometricTcs.TrySetResult(true);
                break;
            }

            default:
            {
                biometricTcs.TrySetResult(false);
                break;
            }
        }

        await biometricTcs.Task;
        _IsVerifying.Value = false;
    }

    /// <summary>
    /// Only fingerprint and face recognition are mapped; any other method throws.
    /// </summary>
    private static VerificationResult VerificationMethod(BiometricMethods biometricMethod)
    {
        return biometricMethod switch
        {
            BiometricMethods.Fingerprint => VerificationResult.Fingerprint,
            BiometricMethods.FaceRecognition => VerificationResult.FaceRecognition,
            _ => throw new ArgumentOutOfRangeException(nameof(biometricMethod))
        };
    }

    public override void OnPageAppearing()
    {
        base.OnPageAppearing();
        // Each time the page appears, a biometric prompt is attempted.
        _TryVerifyBiometricAuthenticationSignal.Pulse();
    }

    public override async Task OnViewModelAssigned()
    {
        await base.OnViewModelAssigned();

        // Resumes the countdown for a lockout persisted from earlier failures, because the
        // constructor only loads the timestamp.
        StartDelayTimer();
        _TryVerifyBiometricAuthenticationSignal.Pulse();
    }

    private void NavigateBackCommandAction()
    {
        // Reports Cancelled straight to the page callback without changing the verification state.
        _DomainModel.PageCallbackAction.Invoke(VerificationResult.Cancelled);
    }

    protected override void OnDataRefreshRequest(AppPageViewModel.RefreshRequestReason refreshRequestReason)
    {
        // Biometrics are retried after the app resumes or the account changes; other refresh
        // reasons are ignored.
        if (refreshRequestReason == AppPageViewModel.RefreshRequestReason.AppResumed || refreshRequestReason == AppPageViewModel.RefreshRequestReason.AccountChanged)
        {
            _TryVerifyBiometricAuthenticationSignal.Pulse();
        }
    }
}
