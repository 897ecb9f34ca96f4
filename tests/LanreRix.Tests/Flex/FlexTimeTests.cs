/*
 * Runs the flexitime page against a test server instead of the demo. It sets a clock-in time
 * through the phone's answer hook, adds a comment and clocks in, then checks that clocking in
 * clears the chosen time.
 */
using LanreRix.Resources;
using LanreRix.Tests.Start;
using LanreRix.UI.Pages.Flex;
using LanreRix.UI.Pages.Flex.ViewModels;
using Microsoft.Maui.StandIn;

namespace LanreRix.Tests.Flex;

/// <summary>J25 against the server (the demo hides the time change): clocking in at a chosen time with a comment.</summary>
[Collection(AppCollection.Name)]
public class FlexTimeTests
{
    [Fact]
    public async Task Clocking_in_at_a_chosen_time_with_a_comment()
    {
        await using var server = TestApp.StartServer();
        using var app = new TestApp(demo: false);
        app.Connect(server);
        var flex = app.GoTo<CustomizedFlexViewModel>(nameof(CustomizedFlexPage));
        // The time-change control must be visible before the time can be set.
        app.Until(() => flex.VisibleTimeChange);

        // Phone.Answer supplies the reply to the time prompt as "07:45". It is reset in finally
        // because it is static, so later tests do not get this canned answer.
        Phone.Answer = _ => "07:45";
        try
        {
            flex.SetTimeCommand.Execute();
            app.Until(() => flex.ClearCommandAvailable);
        }
        finally
        {
            Phone.Answer = null;
        }
        // The answered text must end up as the current time of 7 hours 45 minutes.
        Assert.Equal(new TimeSpan(7, 45, 0), flex.CurrentTime);
        flex.Comment = "Started early";
        app.Until(() => flex.ClockInCommand.CanExecute);
        flex.ClockInCommand.Execute();
        app.Until(() => flex.ClockButtonText == AppLocalization.Term_Flex_In);

        Assert.False(flex.ClearCommandAvailable);
    }
}
