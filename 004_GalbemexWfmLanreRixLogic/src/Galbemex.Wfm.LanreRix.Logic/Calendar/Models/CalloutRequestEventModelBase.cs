/*
 * Callout request event with no members of its own. Its text argument is passed where the other
 * request models pass a title, and description where they pass a location. details is passed
 * unchanged as the extended properties.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents event parameters of a callout request.
    /// </summary>
    public class CalloutRequestEventModelBase : RequestEventModel
    {
        public CalloutRequestEventModelBase(
            UniqueKey uniqueKey,
            string text,
            string description,
            DateTime start,
            DateTime end,
            bool isFullDay,
            Dictionary<string, object> details,
            IEnumerable<UniqueKey>? calendarEventMappings = null)
            : base(uniqueKey, text, description, start, end, isFullDay, details, calendarEventMappings)
        {
        }
    }
}
