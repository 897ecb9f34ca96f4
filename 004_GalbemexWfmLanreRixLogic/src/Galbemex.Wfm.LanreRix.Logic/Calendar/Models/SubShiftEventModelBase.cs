using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// <see cref="SubShiftEventModelBase"/> is a shift event
    /// <see cref="PlannedEventModel"/> which only differs in the parent key, ShiftCode.
    /// In this event we don't incorporate extended properties ( for now ).
    /// </summary>
    public sealed class SubShiftEventModelBase : PlannedEventModel
    {
        public SubShiftEventModelBase(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            IEnumerable<UniqueKey>? parentKeys = null) :
            base(key, title, location, start, end, isAllDayEvent, new Dictionary<string, object>(), parentKeys)
        { }
    }
}
