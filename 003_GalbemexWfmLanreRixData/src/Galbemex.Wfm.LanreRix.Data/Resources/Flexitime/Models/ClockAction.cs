using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models
{
    /// <summary>
    /// Represents a clock action which can be in or out
    /// </summary>
    public sealed class ClockAction
    {
        public Direction Direction { get; set; }
        public DateTime ClockingTime { get; set; }
        public DateTime ClockActionCreated { get; set; }
        public string Comment { get; set; }
    }
}
