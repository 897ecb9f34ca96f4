/*
 * Brings a list property in line with a new list while keeping the existing instance for each
 * matching key, so objects already shown stay the same. First the current items are indexed by
 * key, then the target sequence is built from reused or new items, then the list is edited in
 * place position by position and the leftover tail is trimmed.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.Extensions;

public static class ListPropertyExtensions
{
    /// <summary>
    ///     Brings the list to the items and order of <paramref name="items" />, with the fewest changes: an item whose
    ///     key the list already holds stays (after <paramref name="beforeUpdate" /> is told of its new version).
    /// </summary>
    public static void ApplyUpdate<T, TKey>(
        this IListProperty<T> list,
        List<T> items,
        Func<T, TKey> keySelector,
        Action<(T OldItem, T NewItem)>? beforeUpdate = null)
    {
        ArgumentNullException.ThrowIfNull(list);
        ArgumentNullException.ThrowIfNull(items);
        ArgumentNullException.ThrowIfNull(keySelector);

        var existingItems = new Dictionary<TKey, T>();
        foreach (var item in list)
        {
            // TryAdd keeps the first item for a duplicate key; a later duplicate is never reused
            // and ends up in the trimmed tail.
            existingItems.TryAdd(keySelector(item), item);
        }

        var updatedItems = new List<T>(items.Count);
        foreach (var item in items)
        {
            // Remove lets a key repeated in items reuse the old instance only once; the second
            // occurrence takes the new item.
            if (existingItems.Remove(keySelector(item), out var existingItem))
            {
                beforeUpdate?.Invoke((existingItem, item));
                updatedItems.Add(existingItem);
            }
            else
            {
                updatedItems.Add(item);
            }
        }

        for (var index = 0; index < updatedItems.Count; index++)
        {
            var item = updatedItems[index];
            // Example: list [A,B,C], target [B,A]. At 0, A is not B, so B is found at 1, removed
            // and inserted at 0, giving [B,A,C]. At 1 A matches, and the trim leaves [B,A].
            if (index < list.Count && ReferenceEquals(list[index], item))
            {
                continue;
            }

            // The search starts after index, because positions before index already hold their
            // targets and list[index] was just compared.
            var currentIndex = FindIndex(list, item, index + 1);
            if (currentIndex >= 0)
            {
                list.RemoveAt(currentIndex);
            }

            list.Insert(index, item);
        }

        // After the loop positions 0 to Count-1 of the target are set, so all items not in the
        // target sit past them.
        while (list.Count > updatedItems.Count)
        {
            list.RemoveAt(list.Count - 1);
        }
    }

    private static int FindIndex<T>(IList<T> list, T item, int startIndex)
    {
        for (var index = startIndex; index < list.Count; index++)
        {
            if (ReferenceEquals(list[index], item))
            {
                return index;
            }
        }

        return -1;
    }
}
