/*
 * Runs an action on each item of a sequence in enumeration order; a null sequence or a null action
 * throws before any item runs.
 */
namespace Galbemex.Wfm.LanreRix.Core.ExtensionMethods;

public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        if (items == null)
        {
            throw new ArgumentNullException(nameof(items));
        }

        if (action == null)
        {
            throw new ArgumentNullException(nameof(action));
        }

        foreach (T item in items)
        {
            action(item);
        }
    }
}
