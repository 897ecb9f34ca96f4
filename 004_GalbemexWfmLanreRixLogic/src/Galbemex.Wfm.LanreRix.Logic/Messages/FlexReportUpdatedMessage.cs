/*
 * Carries one action report model and keeps the passed reference without validation.
 */
using Galbemex.Wfm.LanreRix.Logic.Flexitime.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Messages
{
    public sealed class FlexReportUpdatedMessage
    {
        public FlexReportUpdatedMessage(ActionReportModel report)
        {
            Report = report;
        }

        public ActionReportModel Report { get; }
    }
}
