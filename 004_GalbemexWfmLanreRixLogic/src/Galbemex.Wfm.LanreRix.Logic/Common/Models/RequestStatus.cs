namespace Galbemex.Wfm.LanreRix.Logic.Common.Models
{
    /// <summary>
    /// The processing status of a self service request.
    /// </summary>
    public enum RequestStatus
    {
        /// <summary>
        /// Underlying values follow declaration order: Unprocessed 0, Approved 1, Returned 2.
        /// </summary>
        Unprocessed,
        Approved,
        Returned
    }
}
