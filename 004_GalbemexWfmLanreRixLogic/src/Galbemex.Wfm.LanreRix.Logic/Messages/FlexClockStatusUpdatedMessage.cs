/*
 * Carries one clock status model, stored by reference exactly as passed, with no null check.
 */
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class FlexClockStatusUpdatedMessage
    {
        public FlexClockStatusUpdatedMessage(ClockStatusModel clockStatus)
        {
            ClockStatus = clockStatus;
        }

        public ClockStatusModel ClockStatus { get; }
    }
}
