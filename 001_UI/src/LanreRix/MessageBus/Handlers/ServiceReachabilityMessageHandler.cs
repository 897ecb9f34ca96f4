using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.LanreRix.Logic.Services.AccountStore;
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Services.Ping;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;
using Microsoft.Maui.ApplicationModel;

namespace LanreRix.MessageBus.Handlers;

/// <summary>
///     When the employer's web API could not be reached, pings it in the background (backing off) until it answers, then
///     tells the app that the service is reachable again.
/// </summary>
public sealed class ServiceReachabilityMessageHandler : IMessageHandler, ISubscriber<ServiceUnreachableMessage>, IDisposable
{
    private readonly IBus _Bus;
    private readonly IBackgroundTaskService _BackgroundTaskService;
    private readonly IPingService _PingService;
    private readonly IAccountService _AccountService;
    private IDisposable? _Subscription;

    public ServiceReachabilityMessageHandler(IBus bus, IBackgroundTaskService backgroundTaskService, IPingService pingService, IAccountService accountService)
    {
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        _BackgroundTaskService = backgroundTaskService ?? throw new ArgumentNullException(nameof(backgroundTaskService));
        _PingService = pingService ?? throw new ArgumentNullException(nameof(pingService));
        _AccountService = accountService ?? throw new ArgumentNullException(nameof(accountService));
    }

    public void Initialize()
    {
        _Subscription ??= _Bus.Subscribe<ServiceUnreachableMessage>(this);
    }

    public void Notify(ServiceUnreachableMessage message)
    {
        // A failed request reports from any thread; the poll, and the pages' refresh it ends with, run on the main thread.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (!_BackgroundTaskService.HasExistingTask<PingPollTask>())
            {
                _BackgroundTaskService.RegisterTask(new PingPollTask(PingAsync));
            }
        });
    }

    private async void PingAsync()
    {
        var baseUrl = _AccountService.GetSelectedAccount()?.OnPremiseUrl;
        if (baseUrl == null || await _PingService.PingWebApiAsync(baseUrl))
        {
            _BackgroundTaskService.UnregisterTask<PingPollTask>();
            // What was cached while the service could not be reached is fetched again by the pages' refresh.
            _Bus.Publish(new DataOutOfSyncMessage());
            _Bus.Publish(new ServiceReachableMessage());
        }
    }

    public void Dispose()
    {
        _Subscription?.Dispose();
        _Subscription = null;
    }
}
