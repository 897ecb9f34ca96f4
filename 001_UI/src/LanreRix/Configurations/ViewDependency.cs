/*
 * Registers each page with the container as transient and as a Shell route named after its class,
 * and registers the view models and domain models the pages use, also as transient. Because the
 * route is typeof(TPage).Name, renaming a page class changes its route, and the string constants
 * in App that navigate by name must change with it. Routing is static and process-wide, so this
 * registration must run before any navigation by route name.
 */
using LanreRix.UI.Pages.BankList;
using LanreRix.UI.Pages.BankList.ViewModels;
using LanreRix.UI.Pages.Colleagues;
using LanreRix.UI.Pages.Colleagues.ViewModels;
using LanreRix.UI.Pages.Requests;
using LanreRix.UI.Pages.Requests.ViewModels;
using LanreRix.UI.Pages.Availability.DomainModels;
using LanreRix.UI.Pages.Availability.ViewModels;
using LanreRix.UI.Pages.Availability.Views;
using LanreRix.UI.Pages.Flex;
using LanreRix.UI.Pages.Flex.ViewModels;
using LanreRix.UI.Pages.HourList;
using LanreRix.UI.Pages.HourList.ViewModels;
using LanreRix.Pages;
using LanreRix.UI.Pages.Activation;
using LanreRix.UI.Pages.Activation.DomainModels;
using LanreRix.UI.Pages.Activation.ViewModels;
using LanreRix.UI.Pages.PinCode;
using LanreRix.UI.Pages.PinCode.DomainModels;
using LanreRix.UI.Pages.Rooted;
using LanreRix.UI.Pages.Workbook.ViewModels;
using LanreRix.UI.Pages.Workbook.Views;
using LanreRix.UI.Pages.Calendar;
using LanreRix.UI.Pages.CalendarDetails;
using LanreRix.UI.Pages.Absence.Views;
using LanreRix.UI.Pages.Callouts.Views;
using LanreRix.UI.Pages.Extra.Views;
using LanreRix.UI.Pages.Extra.Pages;
using LanreRix.UI.Pages.YesPlease.Views;
using LanreRix.UI.Pages.Availability.Views;
using LanreRix.UI.Pages.Licenses;
using LanreRix.UI.Pages.Licenses.ViewModels;
using LanreRix.UI.Pages.UserSettings;
using LanreRix.UI.Pages.UserSettings.DomainModels;
using LanreRix.UI.Pages.UserSettings.ViewModels;
using LanreRix.UI.Views.ListPageControl;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Configurations;

/// <summary>
///     The pages and their view models; each page is reachable by its route, the page's class name.
/// </summary>
public static class ViewDependency
{
    /// <summary>
    /// Each page class appears once here, so each route name is registered once, and the order of
    /// the calls does not change what is resolved.
    /// </summary>
    public static void Register(IServiceCollection container)
    {
        RegisterPage<RootedDevicePage>(container);
        RegisterPage<BankListPage>(container);
        // Transient view models: each resolution builds a new one, so a page does not share its
        // view model with another page or with a later visit.
        container.AddTransient<BankListViewModel>();
        RegisterPage<RequestsPage>(container);
        RegisterPage<RequestDetailPage>(container);
        container.AddTransient<RequestsViewModel>();
        RegisterPage<PhoneListPage>(container);
        RegisterPage<ColleagueDetailPage>(container);
        container.AddTransient<ColleaguesViewModel>();
        RegisterPage<AvailabilityCalendarPage>(container);
        container.AddTransient<AvailabilityCalendarViewModel>();
        RegisterPage<CustomizedFlexPage>(container);
        container.AddTransient<CustomizedFlexViewModel>();

        // A view model may be registered before or after its page, since nothing is resolved until
        // navigation.
        container.AddTransient<HourListViewModel>();
        RegisterPage<HourListPage>(container);
        RegisterPage<AccountingItemPage>(container);
        container.AddTransient<WorkbookViewModel>();
        RegisterPage<WorkbookPage>(container);
        RegisterPage<WelcomePage>(container);
        container.AddTransient<WelcomePageViewModel>();
        RegisterPage<PrivacyPolicyPage>(container);
        RegisterPage<DeviceRegistrationPage>(container);
        container.AddTransient<DeviceRegistrationViewModel>();
        RegisterPage<QrCodeActivationPage>(container);
        container.AddTransient<QrCodeActivationViewModel>();
        RegisterPage<ManualConnectionPage>(container);
        container.AddTransient<ManualConnectionViewModel>();
        // As a transient, this domain model is a new instance for each resolution, so activation
        // pages that each ask for it do not share one instance through the container.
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
        RegisterPage<MyShiftsCalendarPage>(container);
        RegisterPage<TasksCalendarPage>(container);
        RegisterPage<AvailableShiftsPage>(container);
        RegisterPage<AllShiftsPage>(container);
        RegisterPage<PlannedShiftDetailPage>(container);
        RegisterPage<CreateAbsenceRequestPage>(container);
        RegisterPage<AbsenceRequestDetailPage>(container);
        RegisterPage<EditAbsenceRequestPage>(container);
        RegisterPage<PlannedAbsenceDetailPage>(container);
        RegisterPage<PlannedCalloutDetailPage>(container);
        RegisterPage<CalloutRequestCreationPage>(container);
        RegisterPage<CalloutRequestDetailPage>(container);
        RegisterPage<CalloutRequestEditPage>(container);
        RegisterPage<CreateExtraRequestPage>(container);
        RegisterPage<EditExtraRequestPage>(container);
        RegisterPage<ExtraRequestDetailPage>(container);
        RegisterPage<CreateYesPleaseRequestPage>(container);
        RegisterPage<YesPleaseRequestDetailsPage>(container);
        RegisterPage<CreateAvailabilityPage>(container);
        container.AddTransient<CreateAvailabilityDomainModel>();
        RegisterPage<UserSettingsPage>(container);
        container.AddTransient<UserSettingsViewModel>();
        container.AddTransient<UserSettingsDomainModel>();
        RegisterPage<LicensePage>(container);
        container.AddTransient<LicenseViewModel>();
        RegisterPage<ListPage>(container);
    }

    /// <summary>
    /// The Page constraint keeps anything that is not a page from becoming a route.
    /// </summary>
    private static void RegisterPage<TPage>(IServiceCollection container)
        where TPage : Page
    {
        // Transient, so each resolution of the page type builds a new page.
        container.AddTransient<TPage>();
        // For WelcomePage the route is "WelcomePage", the value App uses for WelcomePageRoute.
        Routing.RegisterRoute(typeof(TPage).Name, typeof(TPage));
    }
}
