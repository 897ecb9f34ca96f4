/*
 * Extra request event with no members of its own. Every argument, including a null
 * extended-properties dictionary or null parent keys, goes unchanged to RequestEventModel, so any
 * defaults come from there.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents event parameters of an extra request.
    /// </summary>
    public sealed class ExtraRequestEventModel : RequestEventModel
    {
        public ExtraRequestEventModel(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            Dictionary<string, object>? extendedProperties = null,
            IEnumerable<UniqueKey>? parentKeys = null)
            : base(key, title, location, start, end, isAllDayEvent, extendedProperties, parentKeys)
        {
        }
    }
}
