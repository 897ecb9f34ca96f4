using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A simple extension to the bus to notify a subscriber through an action
    /// </summary>
    public static class ActionNotifierExtensions
    {
        /// <summary>
        /// Binds a subscription to a message to a given action
        /// </summary>
        /// <typeparam name="T">The message type the subscription will receive events for</typeparam>
        /// <param name="registration">The registration being decorated with new information</param>
        /// <param name="action">Action to notify</param>
        /// <returns>The registration being decorated</returns>
        public static SubscriptionRegistration<T> AsAction<T>(this SubscriptionRegistration<T> registration, Action<T> action)
        {
            if (registration == null)
                throw new ArgumentNullException(nameof(registration));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            registration.Notifier = new ActionNotifier(m => action((T)m));
            return registration;
        }
    }
}
