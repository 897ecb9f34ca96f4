/*
 * Builds the application's dependency-injection setup. The public Register hands the
 * IServiceCollection to a private routine. That routine first adds configuration services, then
 * shared singletons for analytics, background tasks, logging, tokens, the API resource cache,
 * period and date helpers and biometry, and then calls one helper per feature area. Most feature
 * helpers follow one shape: a REST service, an optional cached wrapper behind the feature
 * interface, a singleton service factory, one implementation per Demo or version namespace, and
 * IModelFactory mappings from data entities to models. Only descriptors are added here and nothing
 * is constructed until the built provider resolves a type, so call order matters only where the
 * same service type is added twice, because a single resolve takes the last descriptor. Lifetimes
 * differ between areas, and the places that break the usual pattern are noted below.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Galbemex.Wfm.LanreRix.Data.Resources;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Analytics;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
using Galbemex.Wfm.LanreRix.ServiceLayer.Data.Authentication;
using Galbemex.Wfm.LanreRix.Logic.About;
using Galbemex.Wfm.LanreRix.Logic.About.Factories;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Factories;
using Galbemex.Wfm.LanreRix.Logic.Availability;
using Galbemex.Wfm.LanreRix.Logic.Availability.Factories;
using Galbemex.Wfm.LanreRix.Logic.Absence;
using Galbemex.Wfm.LanreRix.Logic.Absence.Factories;
using Galbemex.Wfm.LanreRix.Logic.BankList;
using Galbemex.Wfm.LanreRix.Logic.BankList.Factories;
using Galbemex.Wfm.LanreRix.Logic.Callouts;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Factories;
using Galbemex.Wfm.LanreRix.Logic.Common.Factories;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Config.Factories;
using Galbemex.Wfm.LanreRix.Logic.Extra;
using Galbemex.Wfm.LanreRix.Logic.Extra.Factories;
using Galbemex.Wfm.LanreRix.Logic.Flexitime;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.Logic.HourList.Factories;
using Galbemex.Wfm.LanreRix.Logic.Requests;
using Galbemex.Wfm.LanreRix.Logic.Requests.Factories;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.Analytics;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask;
using Galbemex.Wfm.LanreRix.Logic.Services.Logging;
using Galbemex.Wfm.LanreRix.Logic.Services.Ping;
using Galbemex.Wfm.LanreRix.Logic.Services.Ping.Factory;
using Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension;
using Galbemex.Wfm.LanreRix.Logic.Workbook;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Configuration
{
    /// <summary>
    /// Keeps this wiring class out of code-coverage measurement; it holds only registration calls
    /// and no branching logic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class ServiceDependency
    {
        /// <summary>
        /// Sole public entry point; call it on the host's collection before the provider is built,
        /// because a provider does not see descriptors added after it was built. Calling it twice
        /// adds every descriptor again: single resolves still get an identical mapping, while
        /// enumerable resolves return duplicates.
        /// </summary>
        public static void Register(IServiceCollection container) => ServiceRegistrations(container);

        private static void ServiceRegistrations(IServiceCollection container)
        {
            // Config registrations go first, but since the provider resolves lazily this does not
            // make config available any earlier; order only decides which descriptor wins when a
            // service type is added more than once.
            RegisterConfigServices(container);

            container.AddSingleton<IAnalyticsService, AnalyticsService>();
            container.AddSingleton<IBackgroundTaskService, BackgroundTaskService>();
            // The container does not construct the logger. The factory returns whatever the static
            // Logger.Instance holds at the first ILogger resolve, and as a singleton that object
            // is reused for every later request.
            container.AddSingleton<ILogger>(_ => Services.Logging.Logger.Instance);

            // One token handler serves every consumer for the lifetime of the provider, so
            // whatever it keeps between calls is seen by all features.
            container.AddSingleton<ITokenHandler, TokenHandlerService>();

            // The API resource cache is a singleton, so every service that injects it reads and
            // writes the same instance.
            container.AddSingleton<IApiResourceCache, ApiResourceCache>();

            // The period-locator and event date-time factories are stateless-registered singletons
            // shared by all feature services that take them.
            container.AddSingleton<IExtendedPeriodLocatorFactory, ExtendedPeriodLocatorFactory>();
            container.AddSingleton<IEventDateTimeFactory, EventDateTimeFactory>();

            // Biometric availability is wired with the shared services rather than inside a
            // feature helper.
            container.AddSingleton<IBiometricAvailabilityService, BiometricAvailabilityService>();
            // Each feature helper adds its own service types. Apart from the repeated Demo mapping
            // inside RegisterConfigServices, no two helpers register the same type, so reordering
            // these calls does not change what the provider resolves.
            RegisterCalenderServices(container);
            RegisterAvailableShiftsService(container);
            RegisterFlexitimeServices(container);
            RegisterCalloutServices(container);
            RegisterBankListServices(container);
            RegisterRequestsServices(container);
            RegisterColleaguesServices(container);
            RegisterAbsenceServices(container);
            RegisterExtraServices(container);
            RegisterAboutServices(container);
            RegisterHourListServices(container);
            RegisterWorkbookServices(container);
            RegisterAvailabilityServices(container);
            RegisterPingServices(container);
        }

        private static void RegisterAboutServices(IServiceCollection container)
        {
            container.AddTransient<IRestAboutService, AboutService>();
            // Unlike most areas, the cached About service is transient, so each resolve creates a
            // new CachedAboutService instead of sharing one instance across consumers.
            container.AddTransient<IAboutService, CachedAboutService>();
            container.AddSingleton<IAboutServiceFactory, AboutServiceFactory>();

            // The Demo About interface is not backed by a Demo class. ActivatorUtilities builds
            // the V1.1 AboutService, fills the constructor parameter matching the supplied Demo
            // IAboutDataService with that object, and takes every other parameter from the
            // provider. The demo path therefore runs the V1.1 logic over demo data.
            // GetRequiredService throws if no Demo IAboutDataService is registered, so that
            // resolve fails instead of passing null.
            container.AddTransient<About.Demo.IAboutService>(services => ActivatorUtilities.CreateInstance<About.V1._1.AboutService>(services,
                services.GetRequiredService<Data.Resources.About.DataServices.Demo.IAboutDataService>()));
            container.AddTransient<About.V1.IAboutService, About.V1.AboutService>();
            container.AddTransient<About.V1._1.IAboutService, About.V1._1.AboutService>();

            // Each closed IModelFactory type is a separate service type, so the entity and
            // resource mappings resolve independent factory instances.
            container.AddTransient<IModelFactory<Data.Resources.About.Entities.AboutEntity, About.Models.AboutModel>, About.Factories.AboutModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.About.Entities.AboutResourceEntity, About.Models.AboutResourceModel>, About.Factories.AboutResourceModelFactory>();
        }

        private static void RegisterCalenderServices(IServiceCollection container)
        {
            // The REST calendar service is transient while the cached one is a singleton. If a
            // singleton takes a transient in its constructor, that transient lives as long as the
            // singleton.
            container.AddTransient<IRestCalendarService, CalendarService>();
            container.AddSingleton<ICalendarService, CachedCalendarService>();
            container.AddSingleton<ICalendarServiceFactory, CalendarServiceFactory>();

            // Demo, V1 and V2 each get their own interface and class, and each resolve returns a
            // fresh instance.
            container.AddTransient<Calendar.Demo.ICalendarService, Calendar.Demo.CalendarService>();
            container.AddTransient<Calendar.V1.ICalendarService, Calendar.V1.CalendarService>();
            container.AddTransient<Calendar.V2.ICalendarService, Calendar.V2.CalendarService>();
        }

        private static void RegisterColleaguesServices(IServiceCollection container)
        {
            container.AddTransient<IRestColleaguesService, ColleaguesService>();
            container.AddSingleton<IColleaguesService, CachedColleaguesService>();
            container.AddSingleton<IColleaguesServiceFactory, ColleaguesServiceFactory>();

            container.AddTransient<Colleagues.Demo.IColleaguesService, Colleagues.Demo.ColleaguesService>();
            // Colleagues has only Demo and V1.1 implementations, and a single entity-to-model
            // mapping for the V1.1 entity.
            container.AddTransient<Colleagues.V1._1.IColleaguesService, Colleagues.V1._1.ColleaguesService>();

            container.AddTransient<IModelFactory<Data.Resources.Colleagues.Entities.V1._1.ColleaguesEntity, Colleagues.Models.ColleagueModel>, Colleagues.Factories.ColleaguesModelFactory>();
        }

        private static void RegisterConfigServices(IServiceCollection container)
        {
            // Here the REST service is itself a singleton, unlike the transient REST services of
            // other areas, so one ConfigService instance is reused everywhere.
            container.AddSingleton<IRestConfigService, ConfigService>();
            container.AddSingleton<IConfigService, CachedConfigService>();
            container.AddSingleton<IConfigServiceFactory, ConfigServiceFactory>();

            container.AddTransient<Config.Demo.IConfigService, Config.Demo.ConfigService>();
            container.AddTransient<Config.V1.IConfigService, Config.V1.ConfigService>();
            container.AddTransient<Config.V1._1.IConfigService, Config.V1._1.ConfigService>();
            // Config.Demo.IConfigService is added again with the same implementation. A single
            // resolve takes this later descriptor, and resolving an IEnumerable of that interface
            // yields two instances.
            container.AddTransient<Config.Demo.IConfigService, Config.Demo.ConfigService>();

            container.AddTransient<IModelFactory<Data.Resources.Config.Entities.DefaultValueEntity, Config.Models.DefaultValueModel>, Config.Factories.ConfigModelFactory>();
        }

        private static void RegisterHourListServices(IServiceCollection container)
        {
            // There is no cached wrapper here: IHourListService maps straight to a transient
            // HourListService.
            container.AddTransient<IHourListService, HourListService>();
            container.AddSingleton<IHourListServiceFactory, HourListServiceFactory>();

            container.AddTransient<HourList.Demo.IHourListService, HourList.Demo.HourListService>();
            container.AddTransient<HourList.V1.IHourListService, HourList.V1.HourListService>();
            container.AddTransient<HourList.V1._1.IHourListService, HourList.V1._1.HourListService>();

            container.AddTransient<IModelFactory<Data.Resources.HourList.Entities.AccountingItemEntity, HourList.Models.AccountingItemModel>, HourList.Factories.AccountingItemModelFactory>();
        }

        private static void RegisterWorkbookServices(IServiceCollection container)
        {
            // Workbook also has no cached layer. Its two model factories convert V1 working-shift
            // and off-duty-employee entities.
            container.AddTransient<IWorkbookService, WorkbookService>();
            container.AddSingleton<IWorkbookServiceFactory, WorkbookServiceFactory>();

            container.AddTransient<Workbook.Demo.IWorkbookService, Workbook.Demo.WorkbookService>();
            container.AddTransient<Workbook.V1.IWorkbookService, Workbook.V1.WorkbookService>();

            container.AddTransient<IModelFactory<Data.Resources.Workbook.Entities.V1.WorkingShiftEntity, Workbook.Models.WorkingShiftModel>, Workbook.Factories.WorkingShiftModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Workbook.Entities.V1.OffDutyEmployeeEntity, Workbook.Models.OffDutyEmployeeModel>, Workbook.Factories.OffDutyEmployeeModelFactory>();
        }

        private static void RegisterAvailabilityServices(IServiceCollection container)
        {
            // Availability registers no model factories in this helper; only the service, its
            // singleton factory and the Demo and V1 implementations.
            container.AddTransient<IAvailabilityService, AvailabilityService>();
            container.AddSingleton<IAvailabilityServiceFactory, AvailabilityServiceFactory>();

            container.AddTransient<Availability.Demo.IAvailabilityService, Availability.Demo.AvailabilityService>();
            container.AddTransient<Availability.V1.IAvailabilityService, Availability.V1.AvailabilityService>();
        }

        private static void RegisterBankListServices(IServiceCollection container)
        {
            // BankList follows the cached pattern with four versioned implementations: Demo, V1,
            // V2 and V2.1.
            container.AddTransient<IRestBankListService, BankListService>();
            container.AddSingleton<IBankListService, CachedBankListService>();
            container.AddSingleton<IBankListServiceFactory, BankListServiceFactory>();

            container.AddTransient<BankList.Demo.IBankListService, BankList.Demo.BankListService>();
            container.AddTransient<BankList.V1.IBankListService, BankList.V1.BankListService>();
            container.AddTransient<BankList.V2.IBankListService, BankList.V2.BankListService>();
            container.AddTransient<BankList.V2._1.IBankListService, BankList.V2._1.BankListService>();
        }

        private static void RegisterRequestsServices(IServiceCollection container)
        {
            // Both the REST and the feature interface map to RequestsService as transient, so each
            // resolve of either gets its own instance and no caching layer sits between them.
            container.AddTransient<IRestRequestsService, RequestsService>();
            container.AddTransient<IRequestsService, RequestsService>();
            container.AddSingleton<IRequestsServiceFactory, RequestsServiceFactory>();

            container.AddTransient<Requests.Demo.IRequestsService, Requests.Demo.RequestsService>();
            container.AddTransient<Requests.V1.IRequestsService, Requests.V1.RequestsService>();

            // One class, RequestModelFactory, is registered for three entity-to-model mappings, so
            // it must implement all three closed IModelFactory interfaces; each mapping resolves a
            // new instance of it.
            container.AddTransient<IModelFactory<Data.Resources.Requests.Entities.V1.RequestEntity, Requests.Models.RequestModel>, Requests.Factories.RequestModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Requests.Entities.V1.RequestMessageLogEntity, Requests.Models.RequestMessageLogModel>, Requests.Factories.RequestModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Requests.Entities.V1.RequestMessageLogEntryEntity, Requests.Models.RequestMessageLogEntryModel>, Requests.Factories.RequestModelFactory>();
        }

        private static void RegisterCalloutServices(IServiceCollection container)
        {
            // Callouts follows the cached pattern with the widest version spread here: Demo, V1,
            // V2, V2.1 and V3.
            container.AddTransient<IRestCalloutsService, CalloutsService>();
            container.AddSingleton<ICalloutsService, CachedCalloutsService>();
            container.AddSingleton<ICalloutsServiceFactory, CalloutsServiceFactory>();

            container.AddTransient<Callouts.Demo.ICalloutsService, Callouts.Demo.CalloutsService>();
            container.AddTransient<Callouts.V1.ICalloutsService, Callouts.V1.CalloutsService>();
            container.AddTransient<Callouts.V2.ICalloutsService, Callouts.V2.CalloutsService>();
            container.AddTransient<Callouts.V2._1.ICalloutsService, Callouts.V2._1.CalloutsService>();
            container.AddTransient<Callouts.V3.ICalloutsService, Callouts.V3.CalloutsService>();
        }

        private static void RegisterFlexitimeServices(IServiceCollection container)
        {
            // Flexitime has no cached wrapper; its model factories cover clock status, action
            // reports and flex periods.
            container.AddTransient<IFlexitimeService, FlexitimeService>();
            container.AddSingleton<IFlexitimeServiceFactory, FlexitimeServiceFactory>();

            container.AddTransient<Flexitime.Demo.IFlexitimeService, Flexitime.Demo.FlexitimeService>();
            container.AddTransient<Flexitime.V1.IFlexitimeService, Flexitime.V1.FlexitimeService>();
            container.AddTransient<Flexitime.V2.IFlexitimeService, Flexitime.V2.FlexitimeService>();

            container.AddTransient<IModelFactory<Data.Resources.Flexitime.Entities.ClockStatusEntity, Flexitime.Models.ClockStatusModel>, Flexitime.ClockStatusModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Flexitime.Entities.ActionReportEntity, Flexitime.Models.ActionReportModel>, Flexitime.ActionReportModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Flexitime.Entities.FlexPeriodEntity, Flexitime.Models.FlexPeriodModel>, Flexitime.FlexPeriodModelFactory>();
        }

        private static void RegisterAvailableShiftsService(IServiceCollection container)
        {
            // The REST implementation class is RestAvailableShiftsService, while the cached
            // singleton fronts IAvailableShiftsService.
            container.AddTransient<IRestAvailableShiftsService, RestAvailableShiftsService>();
            container.AddSingleton<IAvailableShiftsService, CachedAvailableShiftsService>();
            container.AddSingleton<IAvailableShiftsServiceFactory, AvailableShiftsServiceFactory>();

            container.AddTransient<AvailableShifts.Demo.IAvailableShiftsService, AvailableShifts.Demo.AvailableShiftsService>();
            container.AddTransient<AvailableShifts.V1.IAvailableShiftsService, AvailableShifts.V1.AvailableShiftsService>();
            container.AddTransient<AvailableShifts.V2.IAvailableShiftsService, AvailableShifts.V2.AvailableShiftsService>();
            container.AddTransient<AvailableShifts.V2._1.IAvailableShiftsService, AvailableShifts.V2._1.AvailableShiftsService>();
            container.AddTransient<AvailableShifts.V3._1.IAvailableShiftsService, AvailableShifts.V3._1.AvailableShiftsService>();
        }

        private static void RegisterAbsenceServices(IServiceCollection container)
        {
            // The absence group-type parser is transient, so every consumer gets its own parser
            // instance.
            container.AddTransient<IAbsenceGroupTypeParser, AbsenceGroupTypeParser>();

            container.AddTransient<IRestAbsenceService, RestAbsenceService>();
            container.AddSingleton<IAbsenceService, CachedAbsenceService>();
            container.AddTransient<Absence.Demo.IAbsenceService, Absence.Demo.AbsenceService>();
            container.AddTransient<Absence.V6.IAbsenceService, Absence.V6.AbsenceService>();
            container.AddTransient<Absence.V5.IAbsenceService, Absence.V5.AbsenceService>();
            // The factory is added after the versioned implementations here, unlike the other
            // helpers, but lazy resolution makes this order irrelevant.
            container.AddSingleton<IAbsenceServiceFactory, AbsenceServiceFactory>();

            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeGroupEntity, Absence.Models.AbsenceCodeGroupModel>, Absence.Factories.AbsenceCodeGroupModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.ChildEntity, Absence.Models.ChildModel>, Absence.Factories.ChildModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.AbsenceRequestEntity, Absence.Models.AbsenceRequestModel>, Absence.Factories.AbsenceRequestModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.AbsenceCodeEntity, Absence.Models.AbsenceCodeModel>, Absence.Factories.AbsenceCodeModelFactory>();
            // Two mappings take shared data entities rather than Absence ones:
            // SelfServiceDepartment becomes AbsenceDepartmentModel and Status becomes
            // AbsenceRequestStatusModel.
            container.AddTransient<IModelFactory<Data.Common.Entities.SelfServiceDepartment, Absence.Models.AbsenceDepartmentModel>, Absence.Factories.AbsenceDepartmentModelFactory>();
            container.AddTransient<IModelFactory<Data.Common.Entities.Status, Absence.Models.AbsenceRequestStatusModel>, Absence.Factories.AbsenceRequestStatusModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.ChildRequirementEntity, Absence.Models.ChildRequirementModel>, Absence.Factories.ChildRequirementModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Absence.Entities.AbsencePropertyEntity, Absence.Models.AbsencePropertyModel>, Absence.Factories.AbsencePropertyModelFactory>();
        }

        private static void RegisterExtraServices(IServiceCollection container)
        {
            // Extra has no cached wrapper, and its singleton factory is registered after the Demo
            // and V1 implementations.
            container.AddTransient<IExtraService, ExtraService>();

            container.AddTransient<Extra.Demo.IExtraService, Extra.Demo.ExtraService>();
            container.AddTransient<Extra.V1.IExtraService, Extra.V1.ExtraService>();
            container.AddSingleton<IExtraServiceFactory, ExtraServiceFactory>();

            container.AddTransient<IModelFactory<Data.Resources.Extra.Entities.ExtraDepartmentEntity, Extra.Models.ExtraDepartmentModel>, Extra.Factories.ExtraDepartmentModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Extra.Entities.ExtraOvertimeCodeEntity, Extra.Models.ExtraOvertimeCodeModel>, Extra.Factories.ExtraOvertimeCodeModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Extra.Entities.ExtraShiftCategoryEntity, Extra.Models.ExtraShiftCategoryModel>, Extra.Factories.ExtraShiftCategoryModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Extra.Entities.ExtraShiftCodeEntity, Extra.Models.ExtraShiftCodeModel>, Extra.Factories.ExtraShiftCodeModelFactory>();
            container.AddTransient<IModelFactory<Data.Resources.Extra.Entities.ExtraRequestEntity, Extra.Models.ExtraRequestModel>, Extra.Factories.ExtraRequestModelFactory>();
        }

        private static void RegisterPingServices(IServiceCollection container)
        {
            // Every Ping registration is a singleton, including the Demo and V1 implementations
            // that other areas register as transient. Each Ping object is therefore created once
            // and shared by all consumers.
            container.AddSingleton<IPingServiceFactory, PingServiceFactory>();
            container.AddSingleton<IPingService, PingService>();
            container.AddSingleton<Services.Ping.Demo.IPingService, Services.Ping.Demo.PingService>();
            container.AddSingleton<Services.Ping.V1.IPingService, Services.Ping.V1.PingService>();
        }
    }
}
