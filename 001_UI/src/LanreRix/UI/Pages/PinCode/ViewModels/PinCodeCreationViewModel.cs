/*
 * Handles the PIN typed on the creation page once the base's deferred input reaches PinCodeLength
 * characters. The first complete entry is kept and the field is cleared for confirmation. A second
 * entry that differs returns to the first step with an error; one that matches is saved, the
 * biometric option is set and the page callback gets true. The back command gives the callback
 * false.
 */
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Resources;
using LanreRix.UI.Pages.PinCode.DomainModels;

namespace LanreRix.UI.Pages.PinCode.ViewModels;

/// <summary>
///     Creating a PIN code: typed twice; when both match it is stored, and the fingerprint is offered for unlocking when
///     the phone has it and the employer allows it.
/// </summary>
public sealed class PinCodeCreationViewModel : PinCodeBaseViewModel
{
    private readonly PinCodeCreationDomainModel _DomainModel;
    private readonly IProperty<string?> _FirstPinCode;
    private readonly IReadableProperty<string> _Title;

    public PinCodeCreationViewModel(PinCodeCreationDomainModel domainModel, bool canBeClosed, IOwnerContext? ownerContext = null)
        : base(domainModel, canBeClosed, ownerContext)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));

        // Null while the first entry is awaited; its changes notify IsConfirming and, through the
        // title, Title.
        _FirstPinCode = Property<string?>(nameof(IsConfirming), null);
        _Title = Computed(nameof(Title), () => _FirstPinCode.Value == null ? AppLocalization.PinCode_EnterNewPinCode : AppLocalization.PinCode_ConfirmPinCode);

        NavigateBackCommand = Command(nameof(NavigateBackCommand), () => _DomainModel.PageCallbackAction?.Invoke(false));

        WhenChanged(_DeferredPinCodeInput, HandlePinCodeInputChanged);
    }

    public string Title => _Title.Value;

    public bool IsConfirming => _FirstPinCode.Value != null;

    public ICommand NavigateBackCommand { get; }

    private async void HandlePinCodeInputChanged()
    {
        var pinCode = _DeferredPinCodeInput.Value;
        // Typing again removes an earlier mismatch message.
        if (pinCode.Length > 0)
        {
            _ErrorMessage.Value = null;
        }

        if (pinCode.Length < PinCodeLength)
        {
            return;
        }

        // Every complete entry clears the field. The deferred input then turns empty and comes
        // back here, where it stops at the length check.
        PinCodeValue = string.Empty;

        if (_FirstPinCode.Value == null)
        {
            _FirstPinCode.Value = pinCode;
            return;
        }

        if (_FirstPinCode.Value != pinCode)
        {
            _FirstPinCode.Value = null;
            _ErrorMessage.Value = AppLocalization.PinCode_PinCodesDoNotMatch;
            return;
        }

        _DomainModel.UpdateAppSettingPinCode(pinCode);

        // Fingerprint is offered only when the hardware check and the permission check both pass;
        // with no hardware, permission is not asked. Otherwise the option is set to Off.
        var offerFingerprint = await _DomainModel.GetFingerprintIsAvailableAsync() && await _DomainModel.GetFingerprintIsAllowedAsync(CancellationToken.None);
        _DomainModel.UpdateAppSettingsBiometricType(offerFingerprint ? BiometricOptions.Fingerprint : BiometricOptions.Off);

        _DomainModel.PageCallbackAction?.Invoke(true);
    }
}
