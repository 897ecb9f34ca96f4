/*
 * Holds an immutable pair of a Key string and an internal Kind, and compares by value, so equal
 * pairs match as dictionary or set keys.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

public sealed class UniqueKey
{
    public UniqueKey(string key, string kind)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Kind = kind ?? throw new ArgumentNullException(nameof(kind));
    }

    public string Key { get; }

    internal string Kind { get; }

    private bool Equals(UniqueKey other)
    {
        return string.Equals(Key, other.Key) && string.Equals(Kind, other.Kind);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((UniqueKey)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply by 397 wrap on overflow instead of throwing under checked
        // arithmetic. Both fields are non-null after construction, so neither GetHashCode call can
        // fail.
        unchecked
        {
            return (Key.GetHashCode() * 397) ^ Kind.GetHashCode();
        }
    }
}
