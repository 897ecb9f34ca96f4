using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents event parameters of an absence request.
    /// </summary>
    public sealed class AbsenceRequestEventModel : RequestEventModel
    {
        /// <summary>
        /// The extended value 'absenceCode' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string AbsenceCode { get; }

        /// <summary>
        /// The extended value 'absenceGroup' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string AbsenceGroup { get; }

        /// <summary>
        /// The group type parsed from the extended value 'absenceGroupType', falling back to <see cref="AbsenceGroup"/>.
        /// </summary>
        public AbsenceGroupType AbsenceGroupType { get; }

        public AbsenceRequestEventModel(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            IAbsenceGroupTypeParser groupTypeParser,
            Dictionary<string, object> extendedProperties,
            IEnumerable<UniqueKey>? parentKeys = null)
            : base(key, title, location, start, end, isAllDayEvent, extendedProperties, parentKeys)
        {
            AbsenceCode = GetExtendedProperty<string>("absenceCode") ?? string.Empty;
            AbsenceGroup = GetExtendedProperty<string>("absenceGroup") ?? string.Empty;
            AbsenceGroupType = groupTypeParser.Parse(GetExtendedProperty<string>("absenceGroupType") ?? string.Empty, AbsenceGroup);
        }
    }
}
