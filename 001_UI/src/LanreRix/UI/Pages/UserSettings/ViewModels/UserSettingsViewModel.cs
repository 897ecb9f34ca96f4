/*
 * Backs the settings page through UserSettingsDomainModel. A change to the language, start page or
 * logging choice is written back to the domain model as soon as it is made; the logging change
 * also logs an analytics event and refreshes the logging settings. The accounts and the PIN and
 * biometric state reload whenever the page appears, and the accounts also reload on an
 * AccountChanged refresh request. Tapping an account switches to it and opens the main content.
 * Its menu logs it out, and the app goes to the welcome page when no account is left selected.
 */
using Galbemex.Wfm.LanreRix.Logic.Enums;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.Constants;
using LanreRix.ExtensionMethods;
using LanreRix.Resources;
using LanreRix.Services.Localization;
using LanreRix.Services.Settings;
using LanreRix.Services.Settings.Models;
using LanreRix.UI.BaseClasses.ComponentModel;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Licenses;
using LanreRix.UI.Pages.UserSettings.DomainModels;

namespace LanreRix.UI.Pages.UserSettings.ViewModels;

/// <summary>
///     The settings: the employers (switch to another, log out of one, add one), the PIN code and biometric unlocking, the
///     language, the start page, anonymous logging, the app's version and the third-party licences.
/// </summary>
public sealed class UserSettingsViewModel : AppPageViewModel
{
    /// <summary>
    /// The route used when logging out leaves no account selected.
    /// </summary>
    private const string WelcomePageRoute = "WelcomePage";

    private readonly UserSettingsDomainModel _DomainModel;
    private readonly IDemoAccountService _DemoAccountService;
    private readonly ILocalizationService _LocalizationService;
    private readonly IProperty<IReadOnlyList<AccountViewModel>> _Accounts;
    private readonly IProperty<bool> _IsPinCodeCreated;
    private readonly IProperty<bool> _IsFingerprintAvailable;
    private readonly IProperty<bool> _IsFaceRecognitionAvailable;
    private readonly IProperty<BiometricOptions> _BiometricOption;
    private readonly IReadableProperty<BiometricOptions[]> _AvailableBiometricOptions;
    private readonly IProperty<string> _SelectedCulture;
    private readonly IProperty<string> _SelectedStartupPage;
    private readonly IProperty<bool> _AcceptedAnonymousLogging;

    public UserSettingsViewModel(UserSettingsDomainModel domainModel, IDemoAccountService demoAccountService, ILocalizationService localizationService, IOwnerContext? ownerContext = null)
        : base(ownerContext)
    {
        _DomainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
        _DemoAccountService = demoAccountService ?? throw new ArgumentNullException(nameof(demoAccountService));
        _LocalizationService = localizationService ?? throw new ArgumentNullException(nameof(localizationService));

        _Accounts = Property<IReadOnlyList<AccountViewModel>>(nameof(Accounts), Array.Empty<AccountViewModel>());
        _IsPinCodeCreated = Property(nameof(IsPinCodeCreated), false);
        _IsFingerprintAvailable = Property(nameof(IsFingerprintAvailable), false);
        _IsFaceRecognitionAvailable = Property(nameof(IsFaceRecognitionAvailable), false);
        _BiometricOption = Property(nameof(BiometricOption), BiometricOptions.None);
        // Off is always offered, and Fingerprint and FaceRecognition only while their availability
        // flags are set, in the enum's order; any other value is left out.
        _AvailableBiometricOptions = Computed(nameof(AvailableBiometricOptions), () => Enum.GetValues<BiometricOptions>()
            .Where(option => option == BiometricOptions.Off
                || option == BiometricOptions.Fingerprint && _IsFingerprintAvailable.Value
                || option == BiometricOptions.FaceRecognition && _IsFaceRecognitionAvailable.Value)
            .ToArray());
        // Each choice starts from the value the domain model holds.
        _SelectedCulture = Property(nameof(SelectedCulture), _DomainModel.SelectedCulture);
        _SelectedStartupPage = Property(nameof(SelectedStartupPage), _DomainModel.GetSelectedStartupPage());
        _AcceptedAnonymousLogging = Property(nameof(AcceptedAnonymousLogging), _DomainModel.AcceptedAnonymousLogging);

        WhenChanged(_SelectedCulture, () =>
        {
            _DomainModel.SelectedCulture = _SelectedCulture.Value;
            // The culture is stored first because ApplySelectedCulture takes no argument.
            _LocalizationService.ApplySelectedCulture();
        });
        WhenChanged(_SelectedStartupPage, () => _DomainModel.SetSelectedStartupPage(_SelectedStartupPage.Value));
        WhenChanged(_AcceptedAnonymousLogging, () =>
        {
            _DomainModel.AcceptedAnonymousLogging = _AcceptedAnonymousLogging.Value;
            // The new state is logged as the text "True" or "False".
            _DomainModel.LogEvent(AnalyticsEventId.AnalyticsState, "Enabled", _AcceptedAnonymousLogging.Value.ToString());
            _DomainModel.ForceRefreshLoggingSettings();
        });

        // After creating the PIN code, the PIN settings reload so the PIN and biometric flags
        // follow.
        CreatePinCodeCommand = Command(nameof(CreatePinCodeCommand), async () => await ProgressScopeAsync(async () =>
        {
            await _DomainModel.CreatePinCodeAsync(true);
            await LoadPinCodeSettingsAsync();
        }));
        ChangePinCodeCommand = Command(nameof(ChangePinCodeCommand), async () => await _DomainModel.ChangePinCodeAsync());
        RemovePinCodeCommand = Command(nameof(RemovePinCodeCommand), async () => await ProgressScopeAsync(async () =>
        {
            await _DomainModel.RemovePinCodeAsync(true);
            await LoadPinCodeSettingsAsync();
        }));
        // Another employer is activated as from the welcome page, from the activation methods.
        AddAccountCommand = Command(nameof(AddAccountCommand), async () => await Shell.Current.GoToAsync<DeviceRegistrationPage>());
        ShowLicensesCommand = Command(nameof(ShowLicensesCommand), async () => await Shell.Current.GoToAsync<LicensePage>());
    }

    public IReadOnlyList<AccountViewModel> Accounts => _Accounts.Value;

    public IReadOnlyList<string> Cultures { get; } = [LanguageCode.English, LanguageCode.Norwegian];

    public string SelectedCulture
    {
        get => _SelectedCulture.Value;
        set => _SelectedCulture.Value = value;
    }

    // The menu's visible pages, but the settings.
    public IReadOnlyList<string> StartupPages => _DomainModel.GetAvailableStartupPages().Select(page => page.Route).ToList();

    public string SelectedStartupPage
    {
        get => _SelectedStartupPage.Value;
        set => _SelectedStartupPage.Value = value;
    }

    public bool AcceptedAnonymousLogging
    {
        get => _AcceptedAnonymousLogging.Value;
        set => _AcceptedAnonymousLogging.Value = value;
    }

    public string VersionNumber => _DomainModel.GetVersionNumber();

    public bool IsPinCodeCreated => _IsPinCodeCreated.Value;

    public bool IsFingerprintAvailable => _IsFingerprintAvailable.Value;

    public bool IsFaceRecognitionAvailable => _IsFaceRecognitionAvailable.Value;

    // The biometric picker's options: off, and each method that the phone has and an employer allows.
    public IReadOnlyList<BiometricOptions> AvailableBiometricOptions => _AvailableBiometricOptions.Value;

    // The biometric method that unlocks the app instead of the PIN code: chosen only once the phone has verified it.
    public BiometricOptions BiometricOption
    {
        get => _BiometricOption.Value;
        // The setter starts the async work and returns at once; the bound value changes only when
        // SetBiometricOptionAsync rewrites it.
        set => SetBiometricOptionAsync(value);
    }

    public ICommand CreatePinCodeCommand { get; }

    public ICommand ChangePinCodeCommand { get; }

    public ICommand RemovePinCodeCommand { get; }

    public ICommand AddAccountCommand { get; }

    public ICommand ShowLicensesCommand { get; }

    public override async void OnPageAppearing()
    {
        LoadAccounts();
        await LoadPinCodeSettingsAsync();
    }

    /// <summary>
    /// Only an account change is handled here; PIN settings reload only when the page appears.
    /// </summary>
    protected override void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
        if (refreshRequestReason == RefreshRequestReason.AccountChanged)
        {
            LoadAccounts();
        }
    }

    private void LoadAccounts()
    {
        // An account counts as selected when its Guid matches the selected account's, and as demo
        // when it matches the demo account's.
        var selectedGuid = _DomainModel.GetSelectedAccount()?.Guid;
        var demoGuid = _DemoAccountService.DemoAccount?.Guid;
        _Accounts.Value = _DomainModel.AvailableAccounts
            .Select(account => new AccountViewModel(account, account.Guid == selectedGuid, account.Guid == demoGuid,
                SelectAccountAsActiveAccountAsync, ShowMenuAsync, OwnerContext))
            .ToList();
    }

    private async Task LoadPinCodeSettingsAsync()
    {
        var isPinCodeCreated = _DomainModel.GetPinCodeIsCreated();
        _IsPinCodeCreated.Value = isPinCodeCreated;
        // Each biometric method is available only with a PIN code, permission from at least one
        // account and the hardware; by && order, the hardware is asked last.
        _IsFingerprintAvailable.Value = isPinCodeCreated && _DomainModel.GetFingerprintIsAllowedByAnyAccount() && await _DomainModel.GetIsFingerprintHardwareAvailableAsync();
        _IsFaceRecognitionAvailable.Value = isPinCodeCreated && _DomainModel.GetFaceRecognitionIsAllowedByAnyAccount() && await _DomainModel.GetIsFaceRecognitionHardwareAvailableAsync();
        // The stored option is read whatever the availability flags say.
        _BiometricOption.Value = _DomainModel.GetBiometricOption();
    }

    private async void SetBiometricOptionAsync(BiometricOptions biometricOption)
    {
        // Off, and any value other than the two biometric ones, has no method and is stored
        // without verification.
        var method = biometricOption switch
        {
            BiometricOptions.Fingerprint => BiometricMethods.Fingerprint,
            BiometricOptions.FaceRecognition => BiometricMethods.FaceRecognition,
            _ => (BiometricMethods?)null
        };

        // Choosing a biometric method needs the phone to verify it first; any result but Verified
        // leaves the stored option as it was, for example when the user cancels a face check.
        if (method is { } biometricMethod && await _DomainModel.VerifyBiometricMethodAsync(biometricMethod) != VerificationResults.Verified)
        {
            return;
        }

        _DomainModel.SetBiometricMethod(biometricOption);
        // Read back from the domain model so the picker shows what was actually stored.
        _BiometricOption.Value = _DomainModel.GetBiometricOption();
    }

    private async Task SelectAccountAsActiveAccountAsync(AccountViewModel account)
    {
        // Tapping the account that is already selected does nothing.
        if (account.IsSelected)
        {
            return;
        }

        await ProgressScopeAsync(async () =>
        {
            // The employer's web API decides whether this version of the app may use it; unreachable, it is not asked.
            // The demo employer has none: it is selected with the app's demo state.
            if (!account.IsDemo && await _DomainModel.IsAccountApAvailableAsync(account.Guid) && !await _DomainModel.CheckClientAccessAsync(account.Account.OnPremiseUrl))
            {
                await _DomainModel.DisplayNoAccessAlert(account.CustomName);
                return;
            }

            // The demo account is selected through the demo service, others through the domain
            // model; the list reloads before navigating so the selected flag moves.
            await (account.IsDemo ? _DemoAccountService.SelectDemoAccountAsync() : _DomainModel.ChangeSelectedAccountAsync(account.Guid));
            LoadAccounts();
            await _DomainModel.GoToMainContentPageAsync();
        });
    }

    private async Task ShowMenuAsync(AccountViewModel account)
    {
        // The sheet has close as its cancel button and log out as its only other choice; any
        // result but log out does nothing.
        var choice = await Shell.Current.DisplayActionSheet(account.CustomName, AppLocalization.Command_Close, AppLocalization.UserSettings_LogOut);
        if (choice != AppLocalization.UserSettings_LogOut)
        {
            return;
        }

        if (account.IsDemo)
        {
            await _DemoAccountService.RemoveDemoAccountAsync();
        }
        else
        {
            await _DomainModel.LogoutAccountAsync(account.Guid);
        }

        LoadAccounts();
        // When logging out leaves no account selected, the app returns to the welcome page.
        if (_DomainModel.GetSelectedAccount() == null)
        {
            await Shell.Current.GoToAsync(WelcomePageRoute);
        }
    }
}
