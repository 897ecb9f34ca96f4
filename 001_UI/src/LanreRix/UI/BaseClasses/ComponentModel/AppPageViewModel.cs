using System;
using System.Threading;
using System.Threading.Tasks;
using LanreRix.Constants;
using LanreRix.Resources;
using LanreRix.UI.Windows;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.BaseClasses.ComponentModel;

/// <summary>
///     Base of the view models that a page binds to: its progress state, calls on the main thread, the page's
///     appearing and assignment, and the data refresh requests that the app's messages raise.
/// </summary>
public abstract class AppPageViewModel : AppViewModelBase
{
    public enum RefreshRequestReason
    {
        AccountChanged,
        AppResumed,
        FeatureSettingsUpdated,
        AbsenceRequestUpdated,
        ApprovalUpdated,
        FlexTimeUpdated,
        ServiceReachable
    }

    private readonly IProperty<bool> _IsWorking;
    private int _WorkCount;

    protected AppPageViewModel(IOwnerContext ownerContext = null)
        : base(ownerContext)
    {
        _IsWorking = Property(nameof(IsWorking), false);

        Disposables.RegisterPossibleDisposable(Bus.Default.AutoSubscribe(this));
        // Without a selected account (the last one logged out) there is no data to refresh: the app goes to the welcome page.
        Disposables.Register(Bus.Default.Subscribe<SelectedAccountChangedMessage>(message =>
        {
            if (message.AccountGuid != null)
            {
                OnDataRefreshRequest(RefreshRequestReason.AccountChanged);
            }
        }));
        Disposables.Register(Bus.Default.Subscribe<ApplicationResumedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.AppResumed)));
        Disposables.Register(Bus.Default.Subscribe<FeatureSettingsUpdatedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.FeatureSettingsUpdated)));
        Disposables.Register(Bus.Default.Subscribe<AbsenceRequestCreatedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.AbsenceRequestUpdated)));
        Disposables.Register(Bus.Default.Subscribe<AbsenceRequestUpdatedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.AbsenceRequestUpdated)));
        Disposables.Register(Bus.Default.Subscribe<AbsenceRequestDeletedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.AbsenceRequestUpdated)));
        Disposables.Register(Bus.Default.Subscribe<FlexBalanceUpdatedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.FlexTimeUpdated)));
        Disposables.Register(Bus.Default.Subscribe<FlexClockStatusUpdatedMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.FlexTimeUpdated)));
        Disposables.Register(Bus.Default.Subscribe<ServiceReachableMessage>(_ => OnDataRefreshRequest(RefreshRequestReason.ServiceReachable)));
    }

    public bool IsWorking => _IsWorking.Value;

    public virtual Color StatusBarColor => GalbemexColors.GalbemexOceanBlue;

    /// <summary>
    ///     Called when the view model has become the binding context of its page.
    /// </summary>
    public virtual Task OnViewModelAssigned() => Task.CompletedTask;

    /// <summary>
    ///     Called each time the page of the view model appears.
    /// </summary>
    public virtual void OnPageAppearing()
    {
    }

    protected virtual void OnDataRefreshRequest(RefreshRequestReason refreshRequestReason)
    {
    }

    protected void ProgressScope(Action action)
    {
        BeginWork();
        try
        {
            action();
        }
        finally
        {
            EndWork();
        }
    }

    protected async Task ProgressScopeAsync(Func<Task> action)
    {
        BeginWork();
        try
        {
            await action();
        }
        finally
        {
            EndWork();
        }
    }

    /// <summary>
    ///     Saves a request; when the service refuses it (no request, or an error), the page stays and tells the user.
    /// </summary>
    protected async Task<T?> SaveRequestAsync<T>(Func<Task<T>> save) where T : class?
    {
        try
        {
            if (await save() is { } saved)
            {
                return saved;
            }
        }
        catch (Exception)
        {
        }

        await AppDialogs.DisplayAlert(string.Empty, AppLocalization.Request_NotSaved, AppLocalization.Command_Confirm);
        return null;
    }

    protected void InvokeOnMainThread(Action action) => MainThread.BeginInvokeOnMainThread(action);

    protected Task InvokeOnMainThreadAsync(Func<Task> action) => MainThread.InvokeOnMainThreadAsync(action);

    private void BeginWork()
    {
        if (Interlocked.Increment(ref _WorkCount) == 1)
        {
            _IsWorking.Value = true;
        }
    }

    private void EndWork()
    {
        if (Interlocked.Decrement(ref _WorkCount) == 0)
        {
            _IsWorking.Value = false;
        }
    }
}
