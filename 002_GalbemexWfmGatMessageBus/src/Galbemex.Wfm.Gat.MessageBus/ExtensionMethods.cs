using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// Helper extensions for simplifying the use of MessageBus
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Registers the ISubscriber automatically into the default instance of the message bus
        /// </summary>
        /// <typeparam name="T">The message type of the subscriber</typeparam>
        /// <param name="subscriber">The instance</param>
        /// <returns>A disposable to remove the subscriber from the bus</returns>
        public static IDisposable Subscribe<T>(this ISubscriber<T> subscriber)
            where T : class
        {
            return Bus.Default.Subscribe(subscriber);
        }
    }
}
