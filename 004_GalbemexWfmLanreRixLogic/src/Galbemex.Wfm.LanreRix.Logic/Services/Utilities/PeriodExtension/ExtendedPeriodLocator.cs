/*
 * Widens a date range by moving only its end forward by a fixed span given at construction, while
 * the start passes through unchanged.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension;

public sealed class ExtendedPeriodLocator : IExtendedPeriodLocator
{
    private readonly TimeSpan _PeriodExtension;

    public ExtendedPeriodLocator(TimeSpan periodExtension)
    {
        _PeriodExtension = periodExtension;
    }

    public ExtendedPeriod GetExtendedPeriod(DateTime fromDate, DateTime toDate)
    {
        // For example, a toDate of 14:00 with a three-hour extension gives 17:00, and a negative
        // span moves the end earlier.
        var toDateExtended = toDate.Add(_PeriodExtension);
        return new ExtendedPeriod(fromDate, toDateExtended);
    }
}
