using LanreRix.Pages;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Activation.DomainModels;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Pages.PinCode;
using LanreRix.UI.Pages.PinCode.DomainModels;
using LanreRix.UI.Pages.Rooted;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Configurations;

/// <summary>
///     The pages and their view models; each page is reachable by its route, the page's class name.
/// </summary>
public static class ViewDependency
{
    public static void Register(IServiceCollection container)
    {
        RegisterPage<RootedDevicePage>(container);
        RegisterPage<WelcomePage>(container);
        container.AddTransient<WelcomePageViewModel>();
        RegisterPage<PrivacyPolicyPage>(container);
        RegisterPage<DeviceRegistrationPage>(container);
        container.AddTransient<DeviceRegistrationViewModel>();
        RegisterPage<QrCodeActivationPage>(container);
        container.AddTransient<QrCodeActivationViewModel>();
        RegisterPage<ManualConnectionPage>(container);
        container.AddTransient<ManualConnectionViewModel>();
        container.AddTransient<ActivationDomainModel>();
        RegisterPage<ActivationHelpPage>(container);
        container.AddTransient<HelpViewModel>();
        RegisterPage<AnonymousLoggingConsentPage>(container);
        container.AddTransient<AnonymousLoggingConsentDomainModel>();
        RegisterPage<PinCodeCreationPage>(container);
        container.AddTransient<PinCodeCreationDomainModel>();
        RegisterPage<PinCodeVerificationPage>(container);
        container.AddTransient<PinCodeVerificationDomainModel>();
        RegisterPage<ForgottenPinCodePage>(container);
    }

    private static void RegisterPage<TPage>(IServiceCollection container)
        where TPage : Page
    {
        container.AddTransient<TPage>();
        Routing.RegisterRoute(typeof(TPage).Name, typeof(TPage));
    }
}
