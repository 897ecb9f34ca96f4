/*
 * Immutable pair of start and end instants, set once in the constructor and stored exactly as
 * passed, with no ordering check between them.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Logic.Services.Utilities.PeriodExtension
{
    public sealed class CachePeriod
    {
        public CachePeriod(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }
}
