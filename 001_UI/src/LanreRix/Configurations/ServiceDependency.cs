/*
 * Builds the application's dependency-injection graph on a
 * Microsoft.Extensions.DependencyInjection service collection. Register is the single entry point:
 * it adds singleton data and model factories first, then typed HTTP clients with their timeouts,
 * then the remaining groups for accounts, bus instances, services, platform providers, data
 * services and error handlers. A single resolve returns the last registration for a type, and
 * TryAdd skips types that already have one, so the order of these groups decides which
 * implementation wins. The nested DebugBus passes every bus call to a wrapped Bus, and becomes
 * IBus only when the app state is Demo at the moment IBus is first resolved.
 */
using LanreRix.MessageBus.Handlers.Errors;
using LanreRix.MessageBus.Handlers.Errors.Absence;
using LanreRix.MessageBus.Handlers.Errors.Callout;
using LanreRix.MessageBus.Handlers.Errors.Extra;
using LanreRix.Platforms.Providers;
using LanreRix.Services.Availability;
using LanreRix.Services.Biometry;
using LanreRix.Services.ClientAccess;
using LanreRix.Services.Connection;
using LanreRix.Services.Dependency;
using LanreRix.Services.Localization;
using LanreRix.Services.Navigation;
using LanreRix.Services.Notification;
using LanreRix.Services.PinCode;
using LanreRix.Services.Providers;
using LanreRix.Services.Security;
using LanreRix.Services.Settings;
using LanreRix.Services.Storage;
using LanreRix.UI.MainShell.Factories;
using LanreRix.UI.Pages.Absence.Converters;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Absence.Factories;
using LanreRix.UI.Pages.Calendar.Factories;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.Services.Navigation;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Extra.ViewModels;
using LanreRix.UI.Pages.Extra.Factories;
using LanreRix.UI.Pages.Workbook.Factories;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System;
using System.Net.Http;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Common;
using Galbemex.Wfm.LanreRix.Data.Common.Demo;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Factories;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;
using Galbemex.Wfm.LanreRix.Logic.Services.ApiResources;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Api;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Connection;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.BankList.Factories;
using Galbemex.Wfm.LanreRix.Logic.BankList.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Factories;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Factories;
using Galbemex.Wfm.LanreRix.Logic.Colleagues.Models;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Config.Factories;
using Galbemex.Wfm.LanreRix.Logic.Extra.Models;
using Galbemex.Wfm.LanreRix.Logic.Services.Biometry;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.Configurations;
using CalloutRequestEventEntityV1 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V1.CalloutEntity;
using CalloutRequestEventEntityV2 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2.CalloutEntity;
using CalloutRequestEventEntityV21 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V2._1.CalloutEntity;
using CalloutRequestEventEntityV3 = Galbemex.Wfm.LanreRix.Data.Resources.Callouts.Entities.V3.CalloutEntity;
using EventEntityV1 = Galbemex.Wfm.LanreRix.Data.Common.Entities.V1.EventEntity;
using EventEntityV2 = Galbemex.Wfm.LanreRix.Data.Common.Entities.V2.EventEntity;
using AvailableShiftsEntityV1 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V1.AvailableShiftEntity;
using AvailableShiftsEntityV2 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V2.AvailableShiftEntity;
using AvailableShiftsEntityV3 = Galbemex.Wfm.LanreRix.Data.Resources.AvailableShifts.Entities.V3.AvailableShiftEntity;
using BankEntityV1 = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V1.BankEntity;
using BankEntityV2 = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2.BankEntity;
using BankEntityV21 = Galbemex.Wfm.LanreRix.Data.Resources.BankList.Entities.V2._1.BankEntity;
using ColleaguesEntityV1 = Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1.ColleaguesEntity;

namespace LanreRix.Configurations;

static partial class ServiceDependency
{
  /// <summary>
  /// Must run before the service provider is built, because a provider built from the collection
  /// does not see registrations added to it later.
  /// </summary>
  public static void Register(IServiceCollection container)
  {
    // Singletons go in first; the types in that group are never registered again further down, so
    // the order only matters within the HTTP client and TryAdd registrations.
    RegisterSingletons(container);

    // AddHttpClient registers IAppHttpClient as a transient typed client on IHttpClientFactory, so
    // each resolve gets a new client object configured by this delegate; two minutes bounds each
    // whole request.
    container.AddHttpClient<IAppHttpClient, OnPremiseAppHttpClient>(client =>
    {
      client.Timeout = TimeSpan.FromMinutes(2);
    });

    // Second registration for the same interface: GetService<IAppHttpClient> returns this cloud
    // client because the last registration wins, while IEnumerable<IAppHttpClient> yields both,
    // on-premise first.
    container.AddHttpClient<IAppHttpClient, CloudAppHttpClient>(client =>
    {
      client.Timeout = TimeSpan.FromMinutes(2);
    });

    // TimeSpan(0, 0, 15) reads as hours, minutes, seconds, so this is the same 15 seconds as
    // FromSeconds(15) used for the other OAuth client.
    container.AddHttpClient<IOauthHttpClient, OnPremiseOauthHttpClient>(client =>
   {
     client.Timeout = new TimeSpan(0, 0, 15);
   });

    // As with the app client, this later cloud registration is what a single IOauthHttpClient
    // resolve returns.
    container.AddHttpClient<IOauthHttpClient, CloudOauthHttpClient>(client =>
    {
      client.Timeout = TimeSpan.FromSeconds(15);
    });

    // Only one ping client is registered, with the same 15-second limit as the OAuth clients.
    container.AddHttpClient<IPingHttpClient, PingHttpClient>(client =>
    {
      client.Timeout = TimeSpan.FromSeconds(15);
    });

    // These groups run after the typed clients, so the TryAdd calls reached through
    // ServiceRegistrations find all three HTTP client interfaces already registered and add
    // nothing.
    RegisterAccountServices(container);
    InstanceRegistrations(container);
    ServiceRegistrations(container);
    ProviderRegistrations(container);
    DataServiceRegistrations(container);
    ErrorMessageHandlerRegistrations(container);
  }

    /// <summary>
    /// Account and connection services are singletons shared for the provider's life; only
    /// IAccountServiceFactory is transient and yields a new factory on each resolve.
    /// </summary>
    private static void RegisterAccountServices(IServiceCollection container)
  {
    container.AddSingleton<LanreRix.Services.Settings.IDemoAccountService, AccountDemoService>();
    container.AddSingleton<IRestAccountService, RestAccountService>();
    container.AddSingleton<IAccountService, AccountService>();
    container.AddTransient<IAccountServiceFactory, AccountServiceFactory>();
    container.AddSingleton<IConnectionService, ConnectionService>();
  }

  private static void InstanceRegistrations(IServiceCollection container)
  {
    // One shared AppStates instance, so the IBus factory below and every other consumer read the
    // same state object.
    container.AddSingleton<IAppStates, AppStates>();
    // Registered as a ready-made instance wrapping Bus.Default, so it exists from registration
    // time and the container does not dispose it.
    container.AddSingleton<IDebugBus>(new DebugBus(Bus.Default));
    // The factory runs once, on the first IBus resolve, and the singleton keeps that choice for
    // the provider's life: if the state is Demo then, IBus is the DebugBus; a later switch out of
    // Demo does not change it. Both branches reach Bus.Default, since the DebugBus wraps it.
    container.AddSingleton<IBus>(r => r.GetService<IAppStates>().NotNull().CurrentState == AppState.Demo ? r.GetService<IDebugBus>().NotNull() : Bus.Default);
  }

  /// <summary>
  /// Each AddSingleton line has its own service type and so its own instance, even where the
  /// implementation class repeats: AvailableShiftModelFactory, for example, becomes three separate
  /// singletons, one per entity version.
  /// </summary>
  private static void RegisterSingletons(IServiceCollection container)
  {
    container.AddSingleton<IDemoDataService, DemoDataService>();
    container.AddSingleton<IApiResourceService, ApiResourceService>();
    // The V1 and V2 EventModelFactory classes turn their own entity versions into the common
    // EventModelBase. A consumer picks the factory by asking for the closed IModelFactory type
    // that matches its entity.
    container.AddSingleton<IModelFactory<EventEntityV1, EventModelBase>, Galbemex.Wfm.LanreRix.Logic.Calendar.Factories.V1.EventModelFactory>();
    container.AddSingleton<IModelFactory<EventEntityV2, EventModelBase>, Galbemex.Wfm.LanreRix.Logic.Calendar.Factories.V2.EventModelFactory>();
    container.AddSingleton<IModelFactory<AvailableShiftsEntityV1, AvailableShiftEventModelBase>, AvailableShiftModelFactory>();
    container.AddSingleton<IModelFactory<AvailableShiftsEntityV2, AvailableShiftEventModelBase>, AvailableShiftModelFactory>();
    container.AddSingleton<IModelFactory<AvailableShiftsEntityV3, AvailableShiftEventModelBase>, AvailableShiftModelFactory>();
    container.AddSingleton<IModelFactory<BankEntityV1, BankModel>, BankModelFactory>();
    container.AddSingleton<IModelFactory<BankEntityV2, BankModel>, BankModelFactory>();
    container.AddSingleton<IModelFactory<BankEntityV21, BankModel>, BankModelFactory>();
    container.AddSingleton<IModelFactory<ColleaguesEntityV1, ColleagueModel>, ColleaguesModelFactory>();
    // One CalloutModelFactory class serves four callout entity versions. Each version gets its own
    // registration and instance.
    container.AddSingleton<IModelFactory<CalloutRequestEventEntityV1, CalloutRequestEventModelBase>, CalloutModelFactory>();
    container.AddSingleton<IModelFactory<CalloutRequestEventEntityV2, CalloutRequestEventModelBase>, CalloutModelFactory>();
    container.AddSingleton<IModelFactory<CalloutRequestEventEntityV21, CalloutRequestEventModelBase>, CalloutModelFactory>();
    container.AddSingleton<IModelFactory<CalloutRequestEventEntityV3, CalloutRequestEventModelBase>, CalloutModelFactory>();
    container.AddSingleton<IModelFactory<Department, DepartmentModel>, DepartmentModelFactory>();
    container.AddSingleton<ICalendarViewModelFactory, CalendarViewModelFactory>();
    container.AddSingleton<IBiometricVerificationService, BiometricVerificationService>();
    container.AddSingleton<IAppSettingsService, AppSettingsService>();

    // The lambda ignores the provider, so OwnerContext is built with its parameterless
    // constructor, lazily on the first resolve, and no dependencies are injected into it.
    container.AddSingleton<IOwnerContext>(_ => new OwnerContext());
  }

  /// <summary>
  /// Mostly transient: each resolve gets a new instance. A transient injected into one of the
  /// earlier singletons still lives as long as that singleton.
  /// </summary>
  private static void ServiceRegistrations(IServiceCollection container)
  {
    container.AddSingleton<IAppNavigationFlowService, AppNavigationFlowService>();
    container.AddSingleton<IAccountStoreService, AccountStoreService>();
    container.AddTransient<IEventViewModelFactory, EventViewModelFactory>();
    container.AddTransient<ILocalizationService, LocalizationService>();
    container.AddTransient<IDataServiceConfiguration, DataServiceConfiguration>();
    container.AddTransient<IAppDeviceDependency, DeviceDependencyService>();
    // TryAddTransient adds only when the interface has no registration yet, so these take effect
    // only where the typed clients from Register are absent.
    container.TryAddTransient<IAppHttpClient, OnPremiseAppHttpClient>();
    container.TryAddTransient<IOauthHttpClient, OnPremiseOauthHttpClient>();
    container.TryAddTransient<IPingHttpClient, PingHttpClient>();
    container.AddTransient<INotificationService, NotificationService>();
    container.AddTransient<IClientAccessService, ClientAccessService>();
    container.AddTransient<IDeviceMetadataFactory, DeviceMetadataFactory>();

    container.AddTransient<IPageAvailability, PageAvailability>();
    container.AddTransient<IEventViewModelLookupFactory, EventViewModelLookupFactory>();
    container.AddTransient<IPinCodeSettings, PinCodeSettings>();
    container.AddTransient<ICryptographyService, CryptographyService>();
    container.AddTransient<IPinCodePagePresenter, PinCodePagePresenter>();
    container.AddTransient<IWorkingShiftViewModelFactory, WorkingShiftViewModelFactory>();
    container.AddTransient<IOffDutyEmployeesViewModelFactory, OffDutyEmployeesViewModelFactory>();
    container.AddTransient<IAuthenticationService, AuthenticationService>();
    container.AddTransient<IAccountSettingsService, AccountSettingsService>();
    container.AddTransient<IUserSettingsService, UserSettingsService>();
    // The sub-groups register distinct service types, so their relative order does not change what
    // resolves.
    RegisterAbsenceServices(container);
    RegisterExtraServices(container);
    RegisterDomainModelFactories(container);
    RegisterViewFactory(container);
    RegisterNavigationServices(container);
    RegisterBankListServices(container);
  }

  /// <summary>
  /// Each navigation service is transient and gets a new instance per resolve.
  /// </summary>
  static void RegisterNavigationServices(IServiceCollection container)
  {
    container.AddTransient<ICalendarNavigationService, CalendarNavigationService>();
    container.AddTransient<IAbsenceNavigationService, AbsenceNavigationService>();
    container.AddTransient<IExtraNavigationService, ExtraNavigationService>();
    container.AddTransient<ICalloutNavigationService, CalloutNavigationService>();
    container.AddTransient<IYesPleaseNavigationService, YesPleaseNavigationService>();
  }

  /// <summary>
  /// One transient domain-model factory each for absence, extra and callout.
  /// </summary>
  private static void RegisterDomainModelFactories(IServiceCollection container)
  {
    container.AddTransient<IAbsenceDomainModelFactory, AbsenceDomainModelFactory>();
    container.AddTransient<IExtraDomainModelFactory, ExtraDomainModelFactory>();
    container.AddTransient<ICalloutDomainModelFactory, CalloutDomainModelFactory>();
  }

  /// <summary>
  /// Public, unlike the other groups, so code outside this class can register the shell factory on
  /// its own. Calling it again would add a second registration, which would then win single
  /// resolves.
  /// </summary>
  public static void RegisterViewFactory(IServiceCollection container)
  {
    container.AddTransient<IAppShellFactory, AppShellFactory>();
  }

  /// <summary>
  /// View-model factories are keyed by closed IViewModelFactory&lt;TModel, TViewModel&gt; pairs. A
  /// consumer must request the exact model and view-model pair to get the matching factory.
  /// </summary>
  static void RegisterAbsenceServices(IServiceCollection container)
  {
    container.AddTransient<IViewModelFactory<AbsenceCodeGroupModel, AbsenceCodeGroupViewModel>, AbsenceCodeGroupViewModelFactory>();
    container.AddTransient<IViewModelFactory<AbsenceCodeModel, LanreRix.UI.Pages.Absence.ViewModels.AbsenceCodeViewModel>, AbsenceCodeViewModelFactory>();
    container.AddTransient<IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel>, AbsenceDepartmentViewModelFactory>();
    // The model type is fully qualified here, so this factory is registered only for the calendar
    // PlannedShiftEventModelBase.
    container.AddTransient<IViewModelFactory<Galbemex.Wfm.LanreRix.Logic.Calendar.Models.PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel>, AbsenceShiftViewModelFactory>();
    container.AddTransient<IAbsenceGroupTypeAppearanceConverter, AbsenceGroupTypeAppearanceConverter>();
  }

  /// <summary>
  /// Same pattern as the absence group, for the extra department and overtime-code view models.
  /// </summary>
  private static void RegisterExtraServices(IServiceCollection container)
  {
    container.AddTransient<IViewModelFactory<ExtraDepartmentModel, ExtraDepartmentViewModel>, ExtraDepartmentViewModelFactory>();
    container.AddTransient<IViewModelFactory<ExtraOvertimeCodeModel, LanreRix.UI.Pages.Extra.ViewModels.ReasonCodeViewModel>, ExtraOvertimeCodeViewModelFactory>();
  }

  /// <summary>
  /// Platform providers are transient, so each consumer gets a fresh provider object.
  /// </summary>
  private static void ProviderRegistrations(IServiceCollection container)
  {
    container.AddTransient<IAppVersionProvider, AppVersionProvider>();
    container.AddTransient<IDeviceInformationProvider, DeviceInformationProvider>();
    container.AddTransient<ILocalizationProvider, LocalizationProvider>();
    container.AddTransient<IBiometricDeviceProvider, BiometricsProvider>();
    container.AddTransient<IStatusBarProvider, StatusBarProvider>();
  }

  /// <summary>
  /// One transient registration for AppDataServiceFactory.
  /// </summary>
  private static void DataServiceRegistrations(IServiceCollection container)
  {
    container.AddTransient<IAppDataServiceFactory, AppDataServiceFactory>();
  }

  /// <summary>
  /// The four IBankListService interfaces live in separate namespaces and are distinct types, so
  /// each registration stands alone and none replaces another.
  /// </summary>
  static void RegisterBankListServices(IServiceCollection container)
  {
    container.AddTransient<Galbemex.Wfm.LanreRix.Logic.BankList.Demo.IBankListService, Galbemex.Wfm.LanreRix.Logic.BankList.Demo.BankListService>();
    container.AddTransient<Galbemex.Wfm.LanreRix.Logic.BankList.V1.IBankListService, Galbemex.Wfm.LanreRix.Logic.BankList.V1.BankListService>();
    container.AddTransient<Galbemex.Wfm.LanreRix.Logic.BankList.V2.IBankListService, Galbemex.Wfm.LanreRix.Logic.BankList.V2.BankListService>();
    container.AddTransient<Galbemex.Wfm.LanreRix.Logic.BankList.V2._1.IBankListService, Galbemex.Wfm.LanreRix.Logic.BankList.V2._1.BankListService>();
  }

  /// <summary>
  /// Seven handlers share one interface. Resolving IEnumerable&lt;IErrorMessageHandler&gt; yields
  /// all seven in this order, while a single resolve returns only the last,
  /// AbsenceValidationsErrorMessageHandler.
  /// </summary>
  private static void ErrorMessageHandlerRegistrations(IServiceCollection container)
  {
    container.AddTransient<IErrorMessageHandler, CalloutStartsOutsideShiftErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, DataOutOfSyncErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, OverlapWithExistingCalloutRequestsErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, OverlapWithExistingCalloutsErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, OverlapWithShiftsNotAllowingCalloutErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, ExtraValidationsErrorMessageHandler>();
    container.AddTransient<IErrorMessageHandler, AbsenceValidationsErrorMessageHandler>();
  }

  /// <summary>
  /// Wraps a concrete Bus and exposes it as both IDebugBus and IBus, passing every member straight
  /// through; the only behaviour it adds is the null checks in the constructor and Publish.
  /// </summary>
  sealed class DebugBus : IDebugBus, IBus
  {
    /// <summary>
    /// The Bus that every call goes to; set once in the constructor and never null afterwards.
    /// </summary>
    readonly Bus _Bus;

    public DebugBus(Bus bus)
    {
      // Fails at construction rather than on the first forwarded call when no bus is given.
      _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
    }

    public bool HasSubscribers<T>()
    {
      return _Bus.HasSubscribers<T>();
    }

    /// <summary>
    /// Rejects a null message before it reaches the wrapped bus; no other forwarding member checks
    /// its argument.
    /// </summary>
    public void Publish(object message)
    {
      if (message is null)
      {
        throw new ArgumentNullException(nameof(message));
      }

      _Bus.Publish(message);
    }

    /// <summary>
    /// Returns the wrapped bus's handle unchanged, so disposing it acts directly on the underlying
    /// Bus.
    /// </summary>
    public IDisposable AutoSubscribe(object instance)
    {
      return _Bus.AutoSubscribe(instance);
    }

    /// <summary>
    /// Each Subscribe overload calls the matching Bus overload with the same arguments and returns
    /// its IDisposable as is.
    /// </summary>
    public IDisposable Subscribe<T>(Action<T> subscriber)
    {
      return _Bus.Subscribe(subscriber);
    }

    public IDisposable Subscribe<T>(ISubscriber<T> subscriber)
    {
      return _Bus.Subscribe(subscriber);
    }

    /// <summary>
    /// The decorator generator goes to the bus untouched, so any wrapping of the subscription
    /// registration is done by the caller's delegate inside Bus.
    /// </summary>
    public IDisposable Subscribe<T>(Func<SubscriptionRegistration<T>, SubscriptionRegistration<T>> decoratorGenerator)
    {
      return _Bus.Subscribe(decoratorGenerator);
    }

    /// <summary>
    /// Non-generic form for a message type known only at runtime; it works on
    /// SubscriptionRegistration&lt;object&gt; and forwards like the generic overloads.
    /// </summary>
    public IDisposable Subscribe(Type messageType, Func<SubscriptionRegistration<object>, SubscriptionRegistration<object>> decoratorGenerator)
    {
      return _Bus.Subscribe(messageType, decoratorGenerator);
    }
  }
}
