/*
 * Maps a from/to date range to an ExtendedPeriod.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension
{
    public interface IExtendedPeriodLocator
    {
        ExtendedPeriod GetExtendedPeriod(DateTime fromDate, DateTime toDate);
    }
}
