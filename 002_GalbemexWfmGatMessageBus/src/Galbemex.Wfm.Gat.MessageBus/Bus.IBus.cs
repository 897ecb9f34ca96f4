using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// An interface describing a messaging pump that supports auto subscription to instances of <see cref="ISubscriber{T}"/>. Subscribers
    /// unsubscribe when the disposable returned by the subscription is disposed
    /// </summary>
    public interface IBus
    {
        /// <summary>
        /// Returns true if there is at least one subscriber for the message type
        /// </summary>
        /// <typeparam name="T">Message type to query subscription about</typeparam>
        /// <returns>True if there is a subscriber for <typeparamref name="T"/> else false</returns>
        bool HasSubscribers<T>();

        /// <summary>
        /// Subscribes an action to the bus that will remain subscribed until the returned <see cref="IDisposable"/>
        /// is disposed. This version of subscription is useful when the request must be auto-disposed (because the lifetime
        /// of the action under control of the compiler, i.e., a lambda)
        /// </summary>
        IDisposable Subscribe<T>(Action<T> subscriber);

        /// <summary>
        /// This method pushes an instance of a message into the bus, so registered subscribers can react to the
        /// message. Subscribers to the same type of message receive it in order of descending priority
        /// </summary>
        void Publish(object message);

        /// <summary>
        /// Auto-subscribes an instance of <paramref name="instance"/> to the bus, using reflection
        /// to determine which messages should be sent into it according to the types of message
        /// that must be handled according to the interface ISubscriber{T}
        /// </summary>
        /// <param name="instance">The instance of an object that will be subscribed into the bus</param>
        /// <returns>A disposable that allows the subscriber to be deregistered from the bus</returns>
        IDisposable AutoSubscribe(object instance);

        /// <summary>
        /// Subscribes an instance into the bus. The instance will remain subscribed
        /// until the returned <see cref="IDisposable"/> is disposed
        /// </summary>
        IDisposable Subscribe<T>(ISubscriber<T> subscriber);
        
        /// <summary>
        /// Subscribes a decorated action to the bus
        /// </summary>
        /// <example>
        /// <code>
        /// Bus.Default.Subscribe&lt;PerformTaskMessage&gt;(p => p.WithPriority(10).When(r => r.TaskType == SomeTaskType).AsInstance(this));
        /// </code>
        /// </example>
        IDisposable Subscribe<T>(Func<SubscriptionRegistration<T>, SubscriptionRegistration<T>> decoratorGenerator);

        IDisposable Subscribe(Type messageType, Func<SubscriptionRegistration<object>, SubscriptionRegistration<object>> decoratorGenerator);
    }
}
