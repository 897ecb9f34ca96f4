/*
 * Immutable date range returned by ExtendedPeriodLocator, where FromDate is the start as given and
 * ToDate holds the end after extension.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension
{
    public sealed class ExtendedPeriod
    {
        public ExtendedPeriod(DateTime fromDate, DateTime date)
        {
            FromDate = fromDate;
            ToDate = date;
        }

        public DateTime FromDate { get; }

        public DateTime ToDate { get; }
    }
}
