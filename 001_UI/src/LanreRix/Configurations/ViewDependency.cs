using LanreRix.UI.Pages.Rooted;
using LanreRix.UI.Pages.Calendar;
using LanreRix.UI.Pages.CalendarDetails;
using LanreRix.UI.Pages.Absence.Views;
using LanreRix.UI.Pages.Callouts.Views;
using LanreRix.UI.Pages.Extra.Views;
using LanreRix.UI.Pages.Extra.Pages;
using LanreRix.UI.Pages.YesPlease.Views;
using LanreRix.UI.Pages.Availability.Views;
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
    }

    private static void RegisterPage<TPage>(IServiceCollection container)
        where TPage : Page
    {
        container.AddTransient<TPage>();
        Routing.RegisterRoute(typeof(TPage).Name, typeof(TPage));
    }
}
