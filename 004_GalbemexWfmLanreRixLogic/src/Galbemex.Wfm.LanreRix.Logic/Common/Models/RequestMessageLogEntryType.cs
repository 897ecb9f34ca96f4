namespace Galbemex.Wfm.LanreRix.Logic.Common.Models
{
    /// <summary>
    /// Who wrote a message on a request.
    /// </summary>
    public enum RequestMessageLogEntryType
    {
        /// <summary>
        /// Underlying values follow declaration order: employee is 0, processor is 1.
        /// </summary>
        RequestEmployeeResponse,
        RequestProcessorResponse
    }
}
