/*
 * Two hooks: one wraps how a delivery runs, one delivers the message.
 */
namespace Galbemex.Wfm.Gat.MessageBus
{
    public interface INotificationWrapper
    {
        void Execute(System.Action action);
    }

    public interface ISubscriberNotifier
    {
        void Notify(object message);
    }
}
