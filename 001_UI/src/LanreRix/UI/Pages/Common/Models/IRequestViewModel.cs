/*
 * Read-only view of a request: its comment, its status, and who processed it, when, and with what
 * comment.
 */
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace LanreRix.UI.Pages.Common.Models
{
    public interface IRequestViewModel
    {
        string RequestComment { get; }

        RequestStatus RequestStatus { get; }

        string RequestProcessorComment { get; }

        string RequestProcessedBy { get; }

        DateTime? RequestLastProcessed { get; }
    }
}
