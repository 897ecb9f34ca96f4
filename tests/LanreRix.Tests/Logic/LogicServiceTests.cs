/*
 * Builds the app's real service registrations with platform services faked out and checks how the
 * logic services are chosen and behave. Each resource factory picks the demo service, the highest
 * server version or none, and every registered service must resolve. The cached calendar refetches
 * only after an out-of-sync message, and the background task service runs, defers and expires
 * tasks. Fake, at the end, is a DispatchProxy that lets one function answer every call of an
 * interface, and Build uses it for every faked dependency.
 */
using System.Reflection;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Common.Factories;
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.About;
using Galbemex.Wfm.LanreRix.Logic.About.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Callouts.Factories;
using Galbemex.Wfm.LanreRix.Logic.Colleagues;
using Galbemex.Wfm.LanreRix.Logic.Config;
using Galbemex.Wfm.LanreRix.Logic.Configuration;
using Galbemex.Wfm.LanreRix.Logic.Configurations;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities;
using Galbemex.Wfm.LanreRix.Logic.Services.PinCode;
using Galbemex.Wfm.LanreRix.Logic.Services.Settings;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.DeviceProviders;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.LanreRix.ServiceLayer.Storage;
using LanreRix.ExtensionMethods;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using L = Galbemex.Wfm.LanreRix.Logic;

namespace LanreRix.Tests.Logic;

public class LogicServiceTests
{
    /// <summary>The app's registrations (Logic, Data and the app's own); the app's platform services are empty fakes.</summary>
    private static ServiceProvider Build(AppState state, Dictionary<string, string[]>? versions = null, Dictionary<string, object>? features = null,
        Action<IServiceCollection>? replace = null)
    {
        // Starts from the app's own RegisterServices and then appends singletons.
        // Microsoft.Extensions.DependencyInjection resolves a single service from its last
        // registration, which is how these fakes take the place of the app's own.
        var services = MauiApp.CreateBuilder().RegisterServices().Services;
        services.AddSingleton<IAppStates>(new AppStates { CurrentState = state });
        services.AddSingleton<IBus>(new Bus());
        // Only GetSelectedAccount answers, with an account whose Guid is "account"; every other
        // account call gets a default.
        services.AddSingleton(Fake.Of<IAccountService>(m => m.Name == nameof(IAccountService.GetSelectedAccount) ? new AccountEntity { Guid = "account" } : null));

        foreach (var type in new[] { typeof(IUserSettingsService), typeof(IPinCodeSettings), typeof(IAccountStoreService), typeof(IBiometricDeviceProvider),
                     typeof(IAppDataServiceFactory), typeof(IDataServiceConfiguration), typeof(IOauthHttpClient), typeof(IPingHttpClient), typeof(IDeviceMetadataFactory) })
        {
            // These fakes answer every call with a default: null for references, and a completed
            // task or a task of the default value for async methods.
            services.AddSingleton(type, Fake.Of(type, _ => null));
        }

        // The about and config services are faked only when versions are given; demo builds keep
        // the app's own.
        if (versions is not null)
        {
            // The about model lists, per resource, the API versions the server offers, and the
            // factories choose from these.
            services.AddSingleton(Fake.Of<IAboutService>(m => m.Name == nameof(IAboutService.GetAboutAsync) ? Task.FromResult<AboutModel?>(new AboutModel("1", versions)) : null));
            // Feature flags default to an empty dictionary. A resource set to false turns its
            // factory off, as the factory test's third case shows.
            services.AddSingleton(Fake.Of<IConfigService>(m => m.Name == nameof(IConfigService.GetFeaturesAsync) ? Task.FromResult<Dictionary<string, object>?>(features ?? []) : null));
        }

        // Runs last, so a caller can register over anything above, as the calendar test does.
        replace?.Invoke(services);
        return services.BuildServiceProvider();
    }

    private static async Task<object?> CreateService(IServiceProvider provider, Type factoryType)
    {
        var factory = provider.GetRequiredService(factoryType);
        // Each factory has a Create(CancellationToken) that returns a task of its service type;
        // reflection lets one test cover every factory interface.
        var task = (Task)factoryType.GetMethod("Create")!.Invoke(factory, [CancellationToken.None])!;
        await task;
        // Reads Result by reflection because the task's generic type differs per factory; the task
        // has completed after the await.
        return task.GetType().GetProperty("Result")!.GetValue(task);
    }

    [Theory]
    [InlineData(typeof(L.Absence.Factories.IAbsenceServiceFactory), "absences", "5.0 6.0", typeof(L.Absence.Demo.IAbsenceService), typeof(L.Absence.V6.IAbsenceService))]
    [InlineData(typeof(L.Availability.Factories.IAvailabilityServiceFactory), "availability", "1.0", typeof(L.Availability.Demo.IAvailabilityService), typeof(L.Availability.V1.IAvailabilityService))]
    [InlineData(typeof(L.AvailableShifts.IAvailableShiftsServiceFactory), "availableshifts", "1.0 2.0 2.1 3.1", typeof(L.AvailableShifts.Demo.IAvailableShiftsService), typeof(L.AvailableShifts.V3._1.IAvailableShiftsService))]
    [InlineData(typeof(L.BankList.Factories.IBankListServiceFactory), "banks", "1.0 2.0 2.1", typeof(L.BankList.Demo.IBankListService), typeof(L.BankList.V2._1.IBankListService))]
    [InlineData(typeof(ICalendarServiceFactory), "calendar", "1.0 2.0", typeof(L.Calendar.Demo.ICalendarService), typeof(L.Calendar.V2.ICalendarService))]
    [InlineData(typeof(ICalloutsServiceFactory), "callouts", "1.0 2.0 2.1 3.0", typeof(L.Callouts.Demo.ICalloutsService), typeof(L.Callouts.V3.ICalloutsService))]
    [InlineData(typeof(IColleaguesServiceFactory), "colleagues", "1.1", typeof(L.Colleagues.Demo.IColleaguesService), typeof(L.Colleagues.V1._1.IColleaguesService))]
    [InlineData(typeof(L.Extra.Factories.IExtraServiceFactory), "extra", "1.0", typeof(L.Extra.Demo.IExtraService), typeof(L.Extra.V1.IExtraService))]
    [InlineData(typeof(L.Flexitime.IFlexitimeServiceFactory), "flexitime", "1.0 2.0", typeof(L.Flexitime.Demo.IFlexitimeService), typeof(L.Flexitime.V2.IFlexitimeService))]
    [InlineData(typeof(L.HourList.Factories.IHourListServiceFactory), "timesheets", "1.0 1.1", typeof(L.HourList.Demo.IHourListService), typeof(L.HourList.V1._1.IHourListService))]
    [InlineData(typeof(L.Requests.Factories.IRequestsServiceFactory), "requests", "1.0", typeof(L.Requests.Demo.IRequestsService), typeof(L.Requests.V1.IRequestsService))]
    [InlineData(typeof(L.Workbook.Factories.IWorkbookServiceFactory), "workschedule", "1.0", typeof(L.Workbook.Demo.IWorkbookService), typeof(L.Workbook.V1.IWorkbookService))]
    public async Task Factory_gives_the_demo_service_in_demo_else_the_highest_version_the_server_lists_else_none(
        Type factoryType, string resource, string versions, Type demo, Type highest)
    {
        // Example with the absences row: the server lists 5.0 and 6.0, so the authorized build
        // must yield the V6 service.
        var served = new Dictionary<string, string[]> { [resource] = versions.Split(' ') };

        Assert.IsAssignableFrom(demo, await CreateService(Build(AppState.Demo), factoryType));
        Assert.IsAssignableFrom(highest, await CreateService(Build(AppState.Authorized, served), factoryType));
        // The third case serves versions but sets the feature flag to false, which gives no
        // service; the fourth serves no versions at all, which gives none either.
        Assert.Null(await CreateService(Build(AppState.Authorized, served, new() { [resource] = false }), factoryType));
        Assert.Null(await CreateService(Build(AppState.Authorized, new()), factoryType));
    }

    [Fact]
    public void Every_registered_logic_and_data_service_resolves()
    {
        var registrations = new ServiceCollection();
        // This separate collection only reveals which service types are registered; resolution
        // happens against the full app provider.
        ServiceDependency.Register(registrations);
        DataServiceDependency.Register(registrations);
        using var provider = Build(AppState.Demo);

        // Distinct because a service type may be registered more than once.
        Assert.All(registrations.Select(d => d.ServiceType).Distinct(), type => Assert.NotNull(provider.GetRequiredService(type)));
    }

    [Fact]
    public async Task The_cached_calendar_reuses_a_fetched_period_until_the_data_is_out_of_sync()
    {
        // A demo calendar supplies real March 2024 events for the fake REST calendar to return.
        var demoCalendar = Build(AppState.Demo).GetRequiredService<L.Calendar.Demo.ICalendarService>();
        var fetches = 0;
        // Replaces IRestCalendarService with a fake that counts GetEventsAsync calls and returns
        // the March 2024 demo events whatever range is asked for.
        using var provider = Build(AppState.Demo, replace: services => services.AddTransient(_ => Fake.Of<IRestCalendarService>(m =>
        {
            if (m.Name != nameof(ICalendarService.GetEventsAsync))
                return null;
            fetches++;
            return demoCalendar.GetEventsAsync(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), CancellationToken.None);
        })));
        var calendar = provider.GetRequiredService<ICalendarService>();

        await calendar.GetEventsAsync(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), CancellationToken.None);
        // A single day inside the fetched month must be served from the cache, so the fetch count
        // stays at one.
        var shifts = await calendar.GetPlannedShiftsAsync(new DateTime(2024, 3, 7), new DateTime(2024, 3, 7), CancellationToken.None);
        Assert.Contains(shifts, shift => shift.Start.Date == new DateTime(2024, 3, 7));
        Assert.Equal(1, fetches);

        // After DataOutOfSyncMessage the same month must be fetched again, raising the count to
        // two.
        provider.GetRequiredService<IBus>().Publish(new DataOutOfSyncMessage());
        await calendar.GetEventsAsync(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), CancellationToken.None);
        Assert.Equal(2, fetches);
    }

    [Fact]
    public async Task Background_task_service_runs_due_tasks_and_drops_expired_ones()
    {
        var tasks = Build(AppState.Demo).GetRequiredService<IBackgroundTaskService>();
        var due = new DueTask();
        var later = new LaterTask();

        tasks.RegisterTask(due);
        tasks.RegisterTask(later);
        tasks.RegisterTask(new ExpiringTask());
        // Polls up to 50 times at 100 ms, about five seconds, until the expiring task with its 200
        // ms lifetime is removed.
        for (var waited = 0; tasks.HasExistingTask<ExpiringTask>() && waited < 50; waited++)
        {
            await Task.Delay(100);
        }

        Assert.False(tasks.HasExistingTask<ExpiringTask>());
        Assert.True(due.Runs > 0);
        Assert.Equal(0, later.Runs);
        Assert.True(tasks.HasExistingTask<LaterTask>());
        // Removes the two tasks still registered; the expiring one has already been dropped by the
        // service.
        tasks.UnregisterTask<DueTask>();
        tasks.UnregisterTask<LaterTask>();
    }

    /// <summary>
    /// Base task: a zero interval so it is due at once, no lifetime, foreground only, and it counts
    /// its runs.
    /// </summary>
    private class DueTask : IBackgroundTask
    {
        public int Runs;
        public virtual TimeSpan Interval => TimeSpan.Zero;
        public Action BackgroundTask => () => Runs++;
        public virtual TimeSpan? Lifetime => null;
        public bool ExecuteInForeground => true;
        public bool ExecuteInBackground => false;
    }

    /// <summary>
    /// With a one-hour interval it is expected to stay registered but not run within the few
    /// seconds of the test.
    /// </summary>
    private sealed class LaterTask : DueTask
    {
        public override TimeSpan Interval => TimeSpan.FromHours(1);
    }

    /// <summary>
    /// A 200 ms lifetime, so the service is expected to drop it shortly after registration.
    /// </summary>
    private sealed class ExpiringTask : DueTask
    {
        public override TimeSpan? Lifetime => TimeSpan.FromMilliseconds(200);
    }
}

/// <summary>Answers every call of an interface through a function; a null answer gives the default (a completed task for tasks).</summary>
public class Fake : DispatchProxy
{
    /// <summary>
    /// Set right after the proxy is created; Invoke calls it for every interface method.
    /// </summary>
    private Func<MethodInfo, object?>? _Answer;

    public static T Of<T>(Func<MethodInfo, object?> answer) => (T)Of(typeof(T), answer);

    public static object Of(Type type, Func<MethodInfo, object?> answer)
    {
        // Looks up the generic Create that has two type parameters and no arguments, then closes
        // it over the interface type, which is known only at run time.
        var proxy = typeof(DispatchProxy).GetMethod(nameof(Create), 2, [])!.MakeGenericMethod(type, typeof(Fake)).Invoke(null, null)!;
        ((Fake)proxy)._Answer = answer;
        return proxy;
    }

    /// <summary>
    /// Example: for a method returning Task&lt;bool&gt; with a null answer the result is
    /// Task.FromResult(false). Task&lt;string&gt; gives a completed task holding null, and a void
    /// method gets null.
    /// </summary>
    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        var type = method!.ReturnType;
        return _Answer!(method) ?? (type == typeof(Task) ? Task.CompletedTask
            : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>)
                ? typeof(Task).GetMethod(nameof(Task.FromResult))!.MakeGenericMethod(type.GenericTypeArguments[0]).Invoke(null, [Default(type.GenericTypeArguments[0])])
                : Default(type));
    }

    /// <summary>
    /// Value types get their zero value through Activator, while void and reference types get null.
    /// </summary>
    private static object? Default(Type type) => type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
}
