using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// Simple extension methods to the bus so that consumers can filter the messages they get
    /// </summary>
    /// <example>
    /// <code>
    /// Bus.Default.Subscribe&lt;PerformTaskMessage&gt;(p => p.When(m => m.TaskType == MyTaskType.IThink)
    ///                                                    .AsAction(m => ExecuteTask(m)));
    /// </code>
    /// </example>
    public static class WhenFilterExtensions
    {
        /// <summary>
        /// Adds a <paramref name="predicate"/> filter to the registration. This filter allows for delayed selection
        /// of predicates using the Bus
        /// </summary>
        /// <typeparam name="T">The message type the subscription will receive events for</typeparam>
        /// <param name="registration">The registration being decorated with new information</param>
        /// <param name="predicate">The filter to restrict messages to the action</param>
        /// <returns>The registration being decorated</returns>
        public static SubscriptionRegistration<T> When<T>(this SubscriptionRegistration<T> registration, Predicate<T> predicate)
        {
            if (registration == null)
                throw new ArgumentNullException(nameof(registration));
            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));

            registration.Filter = new WhenMessageFilter(registration.Filter, m => predicate((T)m));
            return registration;
        }
    }
}
