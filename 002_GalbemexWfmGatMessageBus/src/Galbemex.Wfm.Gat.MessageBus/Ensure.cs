using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// Helper functions that allow assertion semantics in inline code
    /// (i.e., that allow casting null values to not null)
    /// </summary>
    internal static class Ensure
    {
        /// <summary>
        /// Asserts that the value supplied is not null, throwing an <see cref="ArgumentNullException"/>
        /// if it does not meet the requirements, otherwise simply returning the value
        /// </summary>
        /// <typeparam name="T">Type of argument being checked</typeparam>
        /// <param name="value">Value to check for null</param>
        /// <returns><paramref name="value"/></returns>
        public static T NotNull<T>(this T value)
        {
            if (value != null)
                return value;
            throw new ArgumentNullException(nameof(value));
        }
    }
}
