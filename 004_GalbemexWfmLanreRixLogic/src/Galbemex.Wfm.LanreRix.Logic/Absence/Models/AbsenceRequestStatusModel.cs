/*
 * Immutable processing status of an absence request: a status code, who processed it, when and
 * their comment; no argument is checked, and LastProcessed may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsenceRequestStatusModel
    {
        public AbsenceRequestStatusModel(string code, string processedBy, DateTime? lastProcessed, string processorComment)
        {
            Code = code;
            ProcessedBy = processedBy;
            LastProcessed = lastProcessed;
            ProcessorComment = processorComment;
        }

        public string Code { get; }

        public string ProcessedBy { get; }

        public DateTime? LastProcessed { get; }

        public string ProcessorComment { get; }
    }
}
