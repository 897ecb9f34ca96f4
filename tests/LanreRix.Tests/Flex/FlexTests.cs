using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using LanreRix.Resources;
using LanreRix.Tests.Availability;
using LanreRix.Tests.Backend;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Flex;
using LanreRix.UI.Pages.Flex.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui;

namespace LanreRix.Tests.Flex;

/// <summary>Flexitime (J25, J26): clocking in starts the flex poll and shows the stamp; the balance and the history show.</summary>
[Collection(AppCollection.Name)]
public class FlexTests : IClassFixture<BackendFixture>
{
    private readonly BackendFixture _App;

    public FlexTests(BackendFixture app) => _App = app;

    private static async Task ShowsBalanceAndHistory(CustomizedFlexViewModel flex)
    {
        await AvailabilityCalendarTests.Until(() => flex.FlexBalance is not null && flex.FlexPeriods.Count > 0);

        Assert.Equal(3.14, flex.FlexBalance);
        Assert.True(flex.HasPositiveFlexBalance);
        Assert.IsType<FlexDateHeaderViewModel>(flex.FlexPeriods[0]);
        Assert.Contains(flex.FlexPeriods, entry => entry is FlexPeriodViewModel);
    }

    private static async Task ClocksIn(CustomizedFlexViewModel flex, IBackgroundTaskService backgroundTasks)
    {
        ((System.Windows.Input.ICommand)flex.ClockInCommand).Execute(null);

        await AvailabilityCalendarTests.Until(() => flex.ClockButtonText == AppLocalization.Term_Flex_In);
        Assert.Equal(1, flex.SegmentButtonIndex);
        Assert.NotEmpty(flex.FlexTimeStamp);
        Assert.True(backgroundTasks.HasExistingTask<FlexPollBackgroundTask>());
    }

    [Fact]
    public async Task The_flex_page_shows_balance_and_history_and_clocks_in_in_demo_mode()
    {
        var services = MauiProgram.CreateMauiApp().Services;
        services.GetRequiredService<IAppStates>().CurrentState = AppState.Demo;
        services.GetRequiredService<IApplication>().CreateWindow(null).Created();

        await Shell.Current.GoToAsync(nameof(CustomizedFlexPage));

        var flex = Assert.IsType<CustomizedFlexViewModel>(Assert.IsType<CustomizedFlexPage>(Shell.Current.CurrentPage).BindingContext);
        await ShowsBalanceAndHistory(flex);
        await ClocksIn(flex, services.GetRequiredService<IBackgroundTaskService>());
    }

    [Fact]
    public async Task The_flex_view_model_shows_the_demo_balance_and_history_and_clocks_in()
    {
        _App.Get<IAppStates>().CurrentState = AppState.Demo;
        var flex = ActivatorUtilities.CreateInstance<CustomizedFlexViewModel>(_App.Get<IServiceProvider>());
        await flex.OnViewModelAssigned();

        await ShowsBalanceAndHistory(flex);
        await ClocksIn(flex, _App.Get<IBackgroundTaskService>());
    }
}
