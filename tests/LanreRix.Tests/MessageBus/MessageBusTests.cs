/*
 * Checks the message bus with a fresh Bus in each test: handlers registered through the
 * subscription builder receive every published Ping by priority, filters skip messages that don't
 * match, and disposing a subscription detaches it.
 */
using Galbemex.Wfm.Gat.MessageBus;

namespace LanreRix.Tests.MessageBus;

public class MessageBusTests
{
    private sealed record Ping(int Value);

    private sealed class PingSubscriber : ISubscriber<Ping>
    {
        public List<int> Received { get; } = new();

        public void Notify(Ping message) => Received.Add(message.Value);
    }

    [Fact]
    public void Publish_reaches_subscribers_in_priority_order_and_filters_apply()
    {
        var bus = new Bus();
        var received = new List<string>();
        using var low = bus.Subscribe<Ping>(r => r.WithPriority(1).AsAction(p => received.Add($"low{p.Value}")));
        using var high = bus.Subscribe<Ping>(r => r.WithPriority(10).AsAction(p => received.Add($"high{p.Value}")));
        using var even = bus.Subscribe<Ping>(r => r.When(p => p.Value % 2 == 0).AsAction(p => received.Add($"even{p.Value}")));

        bus.Publish(new Ping(1));
        bus.Publish(new Ping(2));

        // Ping 1 is odd, so the filtered handler skips it. Ping 2 reaches all three handlers:
        // priority 10 before priority 1, and the handler with no priority last.
        Assert.Equal(new[] { "high1", "low1", "high2", "low2", "even2" }, received);
        Assert.True(bus.HasSubscribers<Ping>());
    }

    [Fact]
    public void Disposed_subscription_gets_nothing()
    {
        var bus = new Bus();
        var subscriber = new PingSubscriber();
        var subscription = bus.AutoSubscribe(subscriber);

        bus.Publish(new Ping(1));
        subscription.Dispose();
        bus.Publish(new Ping(2));

        // Only the Ping published before Dispose arrives, and once that single subscription is
        // gone the bus reports no Ping subscribers.
        Assert.Equal(new[] { 1 }, subscriber.Received);
        Assert.False(bus.HasSubscribers<Ping>());
    }
}
