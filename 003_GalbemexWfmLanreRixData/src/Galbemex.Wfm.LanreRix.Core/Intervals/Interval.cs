namespace Galbemex.Wfm.LanreRix.Core.Intervals;

/// <summary>
/// A span from <see cref="Start"/> to <see cref="End"/>; two intervals with the same ends are equal.
/// </summary>
public sealed record Interval<T>(T Start, T End);
