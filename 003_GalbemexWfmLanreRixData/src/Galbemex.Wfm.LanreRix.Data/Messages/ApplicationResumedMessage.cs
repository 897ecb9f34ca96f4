namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    using System;

    /// <summary>
    /// Message which is sent whenever a suspended app has been resumed and suspended for equal or longer than the minimum required timespan for refreshing tokens.
    /// </summary>
    public sealed class ApplicationResumedMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suspendedTimeSpan">Timepsan app was suspended.</param>
        public ApplicationResumedMessage(TimeSpan suspendedTimeSpan)
        {
            SuspendedTimeSpan = suspendedTimeSpan;
        }

        ///<summary>
        /// Gets the suspended time span.
        /// </summary>
        public TimeSpan SuspendedTimeSpan { get; }
    }
}
