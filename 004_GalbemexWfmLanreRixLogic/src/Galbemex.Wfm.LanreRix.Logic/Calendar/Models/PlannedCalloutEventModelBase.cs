using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents data of a planned callout event.
    /// </summary>
    public sealed class PlannedCalloutEventModelBase : PlannedEventModel
    {
        /// <summary>
        /// Gets the decimal value of the extended string value 'workingHours' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable, otherwise 0.
        /// </summary>
        public double? WorkingHours { get; }

        /// <summary>
        /// Gets a boolean of the extended string value 'parentShiftIsCombinationShift' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise the default value of boolean ( false ).
        /// </summary>
        public bool ParentShiftIsCombinationShift { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'parentShiftDepartmentCode' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string ParentShiftDepartmentCode { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'parentShiftDepartmentShortName' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string ParentShiftDepartmentShortName { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'parentShiftDepartmentName' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string ParentShiftDepartmentName { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'parentShiftShiftCode' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string ParentShiftShiftCode { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="PlannedCalloutEventModelBase"/>
        /// </summary>
        public PlannedCalloutEventModelBase(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            Dictionary<string, object> extendedProperties,
            IEnumerable<UniqueKey>? parentKeys = null)
            : base(key, title, location, start, end, isAllDayEvent, extendedProperties, parentKeys)
        {
            WorkingHours = GetExtendedProperty<double?>("workingHours");
            ParentShiftIsCombinationShift = GetExtendedProperty<bool>("parentShiftIsCombinationShift");
            ParentShiftDepartmentCode = GetExtendedProperty<string>("parentShiftDepartmentCode");
            ParentShiftDepartmentShortName = GetExtendedProperty<string>("parentShiftDepartmentShortName");
            ParentShiftDepartmentName = GetExtendedProperty<string>("parentShiftDepartmentName");
            ParentShiftShiftCode = GetExtendedProperty<string>("parentShiftShiftCode");
        }
    }
}
