using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.PinCode.DomainModels;

namespace LanreRix.UI.Pages.PinCode.ViewModels;

/// <summary>
///     Base of the PIN code pages: the typed PIN code (handled once typing pauses), its error message, and whether the
///     page may be closed without a PIN code.
/// </summary>
public abstract class PinCodeBaseViewModel : AppPageViewModel
{
    /// <summary>
    /// Input is handled only once it reaches this many characters.
    /// </summary>
    public const int PinCodeLength = 4;

    private readonly IProperty<string> _PinCodeValue;
    protected readonly IReadableProperty<string> _DeferredPinCodeInput;
    protected readonly IProperty<string?> _ErrorMessage;

    protected PinCodeBaseViewModel(PinCodeBaseDomainModel domainModel, bool canBeClosed, IOwnerContext? ownerContext = null)
        : base(ownerContext)
    {
        ArgumentNullException.ThrowIfNull(domainModel);

        CanBeClosed = canBeClosed;
        _PinCodeValue = Property(nameof(PinCodeValue), string.Empty);
        // Input is handled 100 ms after typing pauses, not on every keystroke. Null becomes empty,
        // so handlers can read Length directly.
        _DeferredPinCodeInput = Computed(Defer.FromMilliseconds(100), () => _PinCodeValue.Value ?? string.Empty);
        _ErrorMessage = Property<string?>(nameof(ErrorMessage), null);
    }

    public bool CanBeClosed { get; }

    public string PinCodeValue
    {
        get => _PinCodeValue.Value;
        // Null is stored as empty, keeping the value non-null for the deferred input.
        set => _PinCodeValue.Value = value ?? string.Empty;
    }

    public string? ErrorMessage => _ErrorMessage.Value;
}
