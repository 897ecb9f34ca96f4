using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Mvvm.Debugging;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.HourList;
using LanreRix.UI.Pages.HourList.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

namespace LanreRix.Tests.HourList;

/// <summary>The hour list of the demo employer: its items, an item's detail, signing and unsigning.</summary>
[Collection(AppCollection.Name)]
public class HourListTests
{
    // The test's thread as the phone's main thread: the app and its view models live on it; its work is pumped.
    internal sealed class UiThread : IDisposable
    {
        private readonly SynchronizationContext? _Previous = SynchronizationContext.Current;
        private readonly QueueBasedSynchronizationContext _Queue = new();

        public UiThread() => SynchronizationContext.SetSynchronizationContext(_Queue);

        public void RunUntil(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < deadline)
            {
                _Queue.Run(20);
            }

            Assert.True(condition());
        }

        public void Dispose() => SynchronizationContext.SetSynchronizationContext(_Previous);
    }

    internal static T StartInDemoAt<T>(string route) where T : Page
    {
        Preferences.Set("DemoAccountSelected", true);
        var shell = StartTests.StartApp();
        shell.GoToAsync(route).Wait();
        return Assert.IsType<T>(shell.CurrentPage);
    }

    private static HourListViewModel HourList(UiThread ui, HourListPage page)
    {
        var hourList = Assert.IsType<HourListViewModel>(page.BindingContext);
        ui.RunUntil(() => hourList.AccountingItems.Count > 0 && !hourList.IsWorking);
        return hourList;
    }

    [Fact]
    public void My_hour_list_shows_the_items_to_sign()
    {
        using var ui = new UiThread();
        var hourList = HourList(ui, StartInDemoAt<HourListPage>(nameof(HourListPage)));

        Assert.Contains(hourList.AccountingItems, item => item.CanApprove);
    }

    [Fact]
    public void An_item_opens_on_its_detail_page()
    {
        using var ui = new UiThread();
        var item = HourList(ui, StartInDemoAt<HourListPage>(nameof(HourListPage))).AccountingItems[0];

        item.NavigateToDetailsCommand.Execute();

        var page = Assert.IsType<AccountingItemPage>(Shell.Current.CurrentPage);
        Assert.Same(item, page.BindingContext);
        Assert.NotEmpty(item.AccountingItemDetails);
    }

    [Fact]
    public void Signing_on_the_detail_page_returns_to_the_list_signed()
    {
        using var ui = new UiThread();
        var item = HourList(ui, StartInDemoAt<HourListPage>(nameof(HourListPage))).AccountingItems.First(i => i.CanApprove);
        item.NavigateToDetailsCommand.Execute();

        item.SignAndReturnCommand.Execute();
        ui.RunUntil(() => item.IsFullySignedByEmployee);

        Assert.IsType<HourListPage>(Shell.Current.CurrentPage);
        Assert.True(item.SignedByEmployee);
    }

    [Fact]
    public void Unsigning_on_the_detail_page_returns_to_the_list_unsigned()
    {
        using var ui = new UiThread();
        var item = HourList(ui, StartInDemoAt<HourListPage>(nameof(HourListPage))).AccountingItems.First(i => i.CanUnapprove);
        item.NavigateToDetailsCommand.Execute();

        item.UnsignAndReturnCommand.Execute();
        ui.RunUntil(() => !item.IsFullySignedByEmployee);

        Assert.IsType<HourListPage>(Shell.Current.CurrentPage);
        Assert.False(item.Approved);
    }

    public sealed class Demo : IClassFixture<BackendFixture>
    {
        private readonly BackendFixture _App;

        public Demo(BackendFixture app) => _App = app;

        [Fact]
        public void An_item_of_the_hour_list_is_signed_and_unsigned()
        {
            using var ui = new UiThread();
            StartTests.StartApp();
            _App.Get<IAppStates>().CurrentState = AppState.Demo;
            var hourList = new HourListViewModel(_App.Get<IHourListService>());
            hourList.OnViewModelAssigned();
            ui.RunUntil(() => hourList.AccountingItems.Count > 0 && !hourList.IsWorking);
            var item = hourList.AccountingItems.First(i => i.CanApprove);

            item.RegisterSignedCommand.Execute();
            ui.RunUntil(() => item.IsFullySignedByEmployee);
            Assert.True(item.CanUnapprove);

            item.RegisterUnsignedCommand.Execute();
            ui.RunUntil(() => !item.IsFullySignedByEmployee);
            Assert.True(item.CanApprove);
        }
    }
}
