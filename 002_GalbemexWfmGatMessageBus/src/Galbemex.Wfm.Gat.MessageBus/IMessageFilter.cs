/*
 * Lets a subscription decide per message whether its notifier should run.
 */
namespace Galbemex.Wfm.Gat.MessageBus
{
    public interface IMessageFilter
    {
        bool IsInteresting(object message);
    }
}
