/*
 * Holiday event that derives directly from EventModelBase. A null extended-properties dictionary
 * therefore becomes an empty one, and parent keys are copied into a new list, or into an empty
 * list when null.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents data of a holiday event.
    /// </summary>
    public sealed class HolidayEventModelBase : EventModelBase
    {
        public HolidayEventModelBase(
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
