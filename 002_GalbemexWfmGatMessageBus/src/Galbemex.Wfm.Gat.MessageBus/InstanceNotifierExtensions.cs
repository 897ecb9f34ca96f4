using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// Decorators for SubscriptionRegistration, used inside the decorator functions passed to
    /// Subscribe.
    /// </summary>
    public static class InstanceNotifierExtensions
    {
        /// <summary>
        /// Allows an instance of a subscriber to bind to a subscription message
        /// </summary>
        /// <typeparam name="T">The message type the subscription will receive events for</typeparam>
        /// <param name="registration">The registration being decorated with new information</param>
        /// <param name="subscriber">The subscriber to notify</param>
        /// <returns>The registration being decorated</returns>
        public static SubscriptionRegistration<T> AsInstance<T>(this SubscriptionRegistration<T> registration, ISubscriber<T> subscriber)
        {
            if (registration == null)
                throw new ArgumentNullException(nameof(registration));
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));

            // Replaces any notifier set earlier. The same registration is returned so decorator
            // calls chain.
            registration.Notifier = new InstanceNotifier<T>(subscriber);
            return registration;
        }
    }
}
