/*
 * Runs the flexitime page in demo mode and waits for the balance and history to load. It checks
 * the demo balance of 3.14, and that the history starts with a date header and holds period
 * entries. It then clocks in and expects the button text to change, the segment index to move to 1
 * and a stamp to show. A flex poll background task must also be registered in the app's background
 * task service.
 */
using Galbemex.Wfm.LanreRix.Logic.Services.BackgroundTask.Tasks;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.BackgroundTask;
using LanreRix.Resources;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Flex;
using LanreRix.UI.Pages.Flex.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace LanreRix.Tests.Flex;

/// <summary>Flexitime (J25, J26): clocking in starts the flex poll and shows the stamp; the balance and the history show.</summary>
[Collection(AppCollection.Name)]
public class FlexTests
{
    [Fact]
    public void The_flex_page_shows_balance_and_history_and_clocks_in_in_demo_mode()
    {
        using var app = new TestApp();
        var flex = app.GoTo<CustomizedFlexViewModel>(nameof(CustomizedFlexPage));
        app.Until(() => flex.FlexBalance is not null && flex.FlexPeriods.Count > 0);

        Assert.Equal(3.14, flex.FlexBalance);
        Assert.True(flex.HasPositiveFlexBalance);
        Assert.IsType<FlexDateHeaderViewModel>(flex.FlexPeriods[0]);
        Assert.Contains(flex.FlexPeriods, entry => entry is FlexPeriodViewModel);

        ((System.Windows.Input.ICommand)flex.ClockInCommand).Execute(null);
        app.Until(() => flex.ClockButtonText == AppLocalization.Term_Flex_In);

        Assert.Equal(1, flex.SegmentButtonIndex);
        Assert.NotEmpty(flex.FlexTimeStamp);
        Assert.True(app.Services.GetRequiredService<IBackgroundTaskService>().HasExistingTask<FlexPollBackgroundTask>());
    }
}
