/*
 * Maps the data-service interfaces into a Microsoft dependency-injection container as transient
 * registrations, so each resolve creates a new implementation instance. Register is the only
 * public method, and it calls one private helper per resource area. Each helper maps the bare
 * interface, which binds through the Demo namespaces imported above, to its Demo implementation,
 * then adds fully qualified versioned pairs such as V1, V2 or V2._1. Because each version's
 * interface is a distinct type, the container holds them side by side, and a consumer chooses a
 * version by the interface it depends on.
 */
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.LanreRix.Data.Resources.About.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Absence.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Availability.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Activation.DataServices;
using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Callouts.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.ClientAccess.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Extra.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.BankList.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Ping.DataService.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Requests.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.HourList.DataServices.Demo;
using Galbemex.Wfm.LanreRix.Data.Resources.Workbook.DataServices.Demo;

namespace Galbemex.Wfm.LanreRix.Logic.Configuration;

/// <summary>
/// Holds no state and has only static members, so it is used by calling Register, not by creating
/// an instance.
/// </summary>
public sealed class DataServiceDependency
{
    /// <summary>
    /// Must run on the collection before the service provider is built, because a provider that is
    /// already built does not see registrations added later. The order of helpers does not matter
    /// across distinct service types. For a service type registered more than once, resolving a
    /// single service returns the last registration, and resolving an IEnumerable returns all of
    /// them.
    /// </summary>
    public static void Register(IServiceCollection container)
    {
        // Activation is registered directly instead of through a helper and has just this one
        // mapping. Its interface comes from the unversioned Activation.DataServices namespace, not
        // from a Demo one.
        container.AddTransient<IActivationDataService, ActivationDataService>();
        RegisterClientAccessDataServiceS(container);
        RegisterAvailabilityDataServices(container);
        RegisterAvailableShiftsDataServices(container);
        RegisterAbsenceServices(container);
        RegisterFlexitimeDataServices(container);
        RegisterBankListDataServices(container);
        RegisterRequestsDataServices(container);
        RegisterCalloutsDataServices(container);
        RegisterExtraDataServices(container);
        RegisterHourListDataServices(container);
        RegisterIAboutDataServices(container);
        RegisterAvailableShiftsDataServices(container);
        RegisterConfigDataService(container);
        RegisterCalendarDataServices(container);
        RegisterWorkbookDataServices(container);
        RegisterColleaguesDataServices(container);
        RegisterPingDataServices(container);
    }

    /// <summary>
    /// ClientAccess gets a Demo mapping and a V1 mapping. The bare IClientAccessDataService is the
    /// Demo interface, so the two lines register distinct service types.
    /// </summary>
    private static void RegisterClientAccessDataServiceS(IServiceCollection container)
    {
        container.AddTransient<IClientAccessDataService, Data.Resources.ClientAccess.DataServices.Demo.ClientAccessDataService>();
        container.AddTransient<Data.Resources.ClientAccess.DataServices.V1.IClientAccessDataService, Data.Resources.ClientAccess.DataServices.V1.ClientAccessDataService>();
    }
    /// <summary>
    /// Availability follows the same pattern: the Demo interface maps to the Demo class, then the
    /// V1 interface maps to the V1 class.
    /// </summary>
    private static void RegisterAvailabilityDataServices(IServiceCollection container)
    {
        container.AddTransient<IAvailabilityDataService, Data.Resources.Availability.DataServices.Demo.AvailabilityDataService>();
        container.AddTransient<Data.Resources.Availability.DataServices.V1.IAvailabilityDataService, Data.Resources.Availability.DataServices.V1.AvailabilityDataService>();
    }
    /// <summary>
    /// AvailableShifts has five mappings: Demo, V1, V2, V2._1 and V3._1. The _1 segments are
    /// namespace parts, so V2 and V2._1 are separate interfaces, and adding a version means one
    /// more line with both names fully qualified.
    /// </summary>
    private static void RegisterAvailableShiftsDataServices(IServiceCollection container)
    {
        container.AddTransient<IAvailableShiftsDataService, Data.Resources.AvailableShifts.DataServices.Demo.AvailableShiftsDataService>();
        container.AddTransient<Data.Resources.AvailableShifts.DataServices.V1.IAvailableShiftsDataService, Data.Resources.AvailableShifts.DataServices.V1.AvailableShiftsDataService>();
        container.AddTransient<Data.Resources.AvailableShifts.DataServices.V2.IAvailableShiftsDataService, Data.Resources.AvailableShifts.DataServices.V2.AvailableShiftsDataService>();
        container.AddTransient<Data.Resources.AvailableShifts.DataServices.V2._1.IAvailableShiftsDataService, Data.Resources.AvailableShifts.DataServices.V2._1.AvailableShiftsDataService>();
        container.AddTransient<Data.Resources.AvailableShifts.DataServices.V3._1.IAvailableShiftsDataService, Data.Resources.AvailableShifts.DataServices.V3._1.AvailableShiftsDataService>();
        
    }
    /// <summary>
    /// Absence registers Demo, then V6 before V5. These are different service types, so the order
    /// of the two versioned lines has no effect on resolution.
    /// </summary>
    private static void RegisterAbsenceServices(IServiceCollection container)
    {
        container.AddTransient<IAbsenceDataService, Data.Resources.Absence.DataServices.Demo.AbsenceDataService>();
        container.AddTransient<Data.Resources.Absence.DataServices.V6.IAbsenceDataService, Data.Resources.Absence.DataServices.V6.AbsenceDataService>();
        container.AddTransient<Data.Resources.Absence.DataServices.V5.IAbsenceDataService, Data.Resources.Absence.DataServices.V5.AbsenceDataService>();
    }
    /// <summary>
    /// Flexitime maps Demo, V1 and V2, each to the implementation class in the matching namespace.
    /// </summary>
    private static void RegisterFlexitimeDataServices(IServiceCollection container)
    {
        container.AddTransient<IFlexitimeDataService, Data.Resources.Flexitime.DataServices.Demo.FlexitimeDataService>();
        container.AddTransient<Data.Resources.Flexitime.DataServices.V1.IFlexitimeDataService, Data.Resources.Flexitime.DataServices.V1.FlexitimeDataService>();
        container.AddTransient<Data.Resources.Flexitime.DataServices.V2.IFlexitimeDataService, Data.Resources.Flexitime.DataServices.V2.FlexitimeDataService>();
    }
    /// <summary>
    /// BankList maps Demo, V1, V2 and V2._1. Each implementation comes from the same namespace as
    /// its interface, which keeps the versions from being mixed.
    /// </summary>
    private static void RegisterBankListDataServices(IServiceCollection container)
    {
        container.AddTransient<IBankListDataService, Data.Resources.BankList.DataServices.Demo.BankListDataService>();
        container.AddTransient<Data.Resources.BankList.DataServices.V1.IBankListDataService, Data.Resources.BankList.DataServices.V1.BankListDataService>();
        container.AddTransient<Data.Resources.BankList.DataServices.V2.IBankListDataService, Data.Resources.BankList.DataServices.V2.BankListDataService>();
        container.AddTransient<Data.Resources.BankList.DataServices.V2._1.IBankListDataService, Data.Resources.BankList.DataServices.V2._1.BankListDataService>();
    }
    /// <summary>
    /// The Demo implementation for Requests is named RequestsDemoDataService, whereas the other
    /// areas' Demo classes share the names of their versioned classes.
    /// </summary>
    private static void RegisterRequestsDataServices(IServiceCollection container)
    {
        container.AddTransient<IRequestsDataService, Data.Resources.Requests.DataServices.Demo.RequestsDemoDataService>();
        container.AddTransient<Data.Resources.Requests.DataServices.V1.IRequestsDataService, Data.Resources.Requests.DataServices.V1.RequestsDataService>();
    }
    /// <summary>
    /// Callouts maps Demo, V1, V2, V2._1 and V3, and only the Demo namespace of these is imported
    /// at the top.
    /// </summary>
    private static void RegisterCalloutsDataServices(IServiceCollection container)
    {
        container.AddTransient<ICalloutsDataService, Data.Resources.Callouts.DataServices.Demo.CalloutsDataService>();
        container.AddTransient<Data.Resources.Callouts.DataServices.V1.ICalloutsDataService, Data.Resources.Callouts.DataServices.V1.CalloutsDataService>();
        container.AddTransient<Data.Resources.Callouts.DataServices.V2.ICalloutsDataService, Data.Resources.Callouts.DataServices.V2.CalloutsDataService>();
        container.AddTransient<Data.Resources.Callouts.DataServices.V2._1.ICalloutsDataService, Data.Resources.Callouts.DataServices.V2._1.CalloutsDataService>();
        container.AddTransient<Data.Resources.Callouts.DataServices.V3.ICalloutsDataService, Data.Resources.Callouts.DataServices.V3.CalloutsDataService>();
    }
    /// <summary>
    /// Extra has just the Demo and V1 mappings.
    /// </summary>
    private static void RegisterExtraDataServices(IServiceCollection container)
    {
        container.AddTransient<IExtraDataService, Data.Resources.Extra.DataServices.Demo.ExtraDataService>();
        container.AddTransient<Data.Resources.Extra.DataServices.V1.IExtraDataService, Data.Resources.Extra.DataServices.V1.ExtraDataService>();
    }
    
    /// <summary>
    /// HourList maps Demo, V1 and V1._1, and V1 and V1._1 resolve to different classes.
    /// </summary>
    private static void RegisterHourListDataServices(IServiceCollection container)
    {
        container.AddTransient<IHourListDataService, Data.Resources.HourList.DataServices.Demo.HourListDataService>();
        container.AddTransient<Data.Resources.HourList.DataServices.V1.IHourListDataService, Data.Resources.HourList.DataServices.V1.HourListDataService>();
        container.AddTransient<Data.Resources.HourList.DataServices.V1._1.IHourListDataService, Data.Resources.HourList.DataServices.V1._1.HourListDataService>();
    }
    /// <summary>
    /// About uses the same Demo, V1 and V1._1 layout as HourList.
    /// </summary>
    private static void RegisterIAboutDataServices(IServiceCollection container)
    {
        container.AddTransient<IAboutDataService, Data.Resources.About.DataServices.Demo.AboutDataService>();
        container.AddTransient<Data.Resources.About.DataServices.V1.IAboutDataService, Data.Resources.About.DataServices.V1.AboutDataService>();
        container.AddTransient<Data.Resources.About.DataServices.V1._1.IAboutDataService, Data.Resources.About.DataServices.V1._1.AboutDataService>();
    }

    /// <summary>
    /// Config spells out the Demo namespace on both sides even though that namespace is imported at
    /// the top. This Demo interface is the one that ConfigService in the Logic Config Demo
    /// namespace takes in its constructor.
    /// </summary>
    private static void RegisterConfigDataService(IServiceCollection container)
    {
        container.AddTransient<Data.Resources.Config.DataServices.Demo.IConfigDataService, Data.Resources.Config.DataServices.Demo.ConfigDataService>();
        container.AddTransient<Data.Resources.Config.DataServices.V1.IConfigDataService, Data.Resources.Config.DataServices.V1.ConfigDataService>();
        container.AddTransient<Data.Resources.Config.DataServices.V1._1.IConfigDataService, Data.Resources.Config.DataServices.V1._1.ConfigDataService>();
        container.AddTransient<Data.Resources.Config.DataServices.Demo.IConfigDataService, Data.Resources.Config.DataServices.Demo.ConfigDataService>();
    }

    /// <summary>
    /// Calendar maps Demo, V1 and V2.
    /// </summary>
    private static void RegisterCalendarDataServices(IServiceCollection container)
    {
        container.AddTransient<ICalendarDataService, Data.Resources.Calendar.DataServices.Demo.CalendarDataService>();
        container.AddTransient<Data.Resources.Calendar.DataServices.V1.ICalendarDataService, Data.Resources.Calendar.DataServices.V1.CalendarDataService>();
        container.AddTransient<Data.Resources.Calendar.DataServices.V2.ICalendarDataService, Data.Resources.Calendar.DataServices.V2.CalendarDataService>();
    }

    /// <summary>
    /// Workbook maps Demo and V1.
    /// </summary>
    private static void RegisterWorkbookDataServices(IServiceCollection container)
    {
        container.AddTransient<IWorkbookDataService, Data.Resources.Workbook.DataServices.Demo.WorkbookDataService>();
        container.AddTransient<Data.Resources.Workbook.DataServices.V1.IWorkbookDataService, Data.Resources.Workbook.DataServices.V1.WorkbookDataService>();
    }

    /// <summary>
    /// Colleagues maps Demo and, as its only versioned entry, V1._1.
    /// </summary>
    private static void RegisterColleaguesDataServices(IServiceCollection container)
    {
        container.AddTransient<IColleaguesDataService, Data.Resources.Colleagues.DataServices.Demo.ColleaguesDataService>();
        container.AddTransient<Data.Resources.Colleagues.DataServices.V1._1.IColleaguesDataService, Data.Resources.Colleagues.DataServices.V1._1.ColleaguesDataService>();
    }
    
    /// <summary>
    /// Ping uses the singular DataService segment in its namespaces, matching the using above, and
    /// maps Demo and V1.
    /// </summary>
    private static void RegisterPingDataServices(IServiceCollection container)
    {
        container.AddTransient<IPingDataService, Data.Resources.Ping.DataService.Demo.PingDataService>();
        container.AddTransient<Data.Resources.Ping.DataService.V1.IPingDataService, Data.Resources.Ping.DataService.V1.PingDataService>();
    }
}
