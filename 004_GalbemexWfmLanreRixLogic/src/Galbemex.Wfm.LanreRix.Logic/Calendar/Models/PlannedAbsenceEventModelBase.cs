using Galbemex.Wfm.LanreRix.Core.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents data of a planned absence event.
    /// </summary>
    public sealed class PlannedAbsenceEventModelBase : PlannedEventModel
    {
        /// <summary>
        /// The extended value 'partlyPercent' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable, otherwise null.
        /// </summary>
        public double? PartlyPercent { get; }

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
        /// The extended value 'absenceGroupType', where its string value is parsed from the extended value
        /// 'absenceGroupType' if the extended property is in <see cref="EventModelBase.ExtendedProperties"/>.
        /// <para/>
        /// If the extended property is not found or the parsed string value is not valid, then it will fall
        /// back to <see cref="AbsenceGroup"/> where the string value will be parsed to see if it matches a special
        /// group type if any exists, otherwise <see cref="AbsenceGroupType.Unspecified"/> will be returned.
        /// <para/>
        /// The fallback is needed in the situation that time reports are sent and not absences. The group type will then
        /// not come in and this value is needed to differentiate.
        /// </summary>
        public AbsenceGroupType AbsenceGroupType { get; }

        /// <summary>
        /// Returns true if the given absence has an "HasWorkingShiftsOnAbsenceDate" node.
        /// </summary>
        public bool HasWorkingShiftsOnAbsenceDate { get; }

        /// <summary>
        /// Gets the extended <see cref="int"/> value for 'absenceCalendarDays' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise -1.
        /// </summary>
        public int AbsenceCalendarDays { get; }

        /// <summary>
        /// Gets the extended <see cref="double"/> value for 'absenceBankValue' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise 0.
        /// </summary>
        public double? AbsenceBankValue { get; }

        /// <summary>
        /// Gets the extended <see cref="int"/> value for 'absenceStatisticDays' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise -1.
        /// </summary>
        public int? AbsenceStatisticDays { get; }

        /// <summary>
        /// Gets the extended <see cref="int"/> value for 'absenceBankUnit' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise 0.
        /// </summary>
        public AbsenceBankUnitType AbsenceBankUnit { get; }

        /// <summary>
        /// Gets the extended <see cref="string"/> value for 'absenceCustomUnit' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string AbsenceCustomUnit { get; }

        /// <summary>
        /// Gets the extended <see cref="bool"/> value for 'absenceIsHourAbsence' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise false.
        /// </summary>
        public bool AbsenceIsHourAbsence { get; }

        /// <summary>
        /// Returns true if extended absence properties are available.
        /// </summary>
        public bool HasAbsenceBankExtendedProperties =>
            HasExtendedProperty("absenceCalendarDays") &&
            HasExtendedProperty("absenceBankValue") &&
            HasExtendedProperty("absenceStatisticDays") &&
            HasExtendedProperty("absenceBankUnit") &&
            HasExtendedProperty("absenceCustomUnit") &&
            HasExtendedProperty("absenceIsHourAbsence");

        /// <summary>
        /// Initializes a new instance of <see cref="PlannedAbsenceEventModelBase"/>
        /// </summary>
        public PlannedAbsenceEventModelBase(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            bool hasWorkingShiftsOnAbsenceDate,
            IAbsenceGroupTypeParser groupTypeParser,
            Dictionary<string, object> extendedProperties,
            IEnumerable<UniqueKey>? parentKeys = null)
            : base(key, title, location, start, end, isAllDayEvent, extendedProperties, parentKeys)
        {
            PartlyPercent = GetExtendedProperty<double>("partlyPercent");
            AbsenceCode = GetExtendedProperty<string>("absenceCode").NotNull();
            AbsenceGroup = GetExtendedProperty<string>("absenceGroup").NotNull();
            AbsenceGroupType = groupTypeParser.Parse(GetExtendedProperty<string>("absenceGroupType").NotNull(), AbsenceGroup);
            HasWorkingShiftsOnAbsenceDate = hasWorkingShiftsOnAbsenceDate;
            AbsenceCalendarDays = GetExtendedProperty<int>("absenceCalendarDays");
            AbsenceBankValue = GetExtendedProperty<double>("absenceBankValue");
            AbsenceStatisticDays = GetExtendedProperty<int>("absenceStatisticDays");
            var stringAbsenceBankUnit = GetExtendedProperty<string>("absenceBankUnit");
            AbsenceBankUnit = Enum.TryParse(stringAbsenceBankUnit, true, out AbsenceBankUnitType result)
                ? result
                : default;
            AbsenceCustomUnit = GetExtendedProperty<string>("absenceCustomUnit");
            AbsenceIsHourAbsence = GetExtendedProperty<bool>("absenceIsHourAbsence");
        }
    }
}
