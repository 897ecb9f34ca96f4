using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    public sealed class PlannedShiftEventModelBase : PlannedEventModel
    {
        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'category' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string ShiftCategory { get; }

        /// <summary>
        /// Gets the decimal value of the extended string value 'workingHours' if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable, otherwise 0.
        /// </summary>
        public double? WorkingHours { get; }

        /// <summary>
        /// Gets a boolean of the extended string value 'isCombinationShift' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise the default value of boolean ( false ).
        /// </summary>
        public bool IsCombinationShift { get; }

        /// <summary>
        /// Gets a boolean of the extended string value 'isIncludedInCalendarSync' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise the default value of boolean ( false ).
        /// </summary>
        public bool IsIncludedInCalendarSync { get; }

        /// <summary>
        /// Gets a boolean of the extended string value 'isJourShift' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise the default value of boolean ( false ).
        /// </summary>
        public bool IsJourShift { get; }

        /// <summary>
        /// Gets the integer value of the extended string value 'statusCode' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise 0.
        /// </summary>
        public int? StatusCode { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'statusCodeDescription' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string StatusCodeDescription { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'departmentCode' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string DepartmentCode { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'departmentShortName' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string DepartmentShortName { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'departmentName' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string DepartmentName { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'comment' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string Comment { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'groupCode' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string GroupCode { get; }

        /// <summary>
        /// Gets a <see cref="string"/> of the extended string value 'groupName' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise <see cref="string.Empty">String.Empty</see>.
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// Gets a <see cref="bool"/> of the extended string value 'isCalloutAvailable' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise false.
        /// </summary>
        public bool IsCalloutAvailable { get; }

        /// <summary>
        /// Gets a <see cref="bool"/> of the extended string value 'isAbsenceSelfServiceAvailable' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise false.
        /// </summary>
        public bool IsAbsenceRequestAvailable { get; }

        /// <summary>
        /// Gets a <see cref="bool"/> of the extended string value 'isFreeShift' if the extended
        /// property is in <see cref="EventModelBase.ExtendedProperties"/>,
        /// otherwise false.
        /// </summary>
        public bool IsFreeShift { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="PlannedShiftEventModelBase"/>.
        /// </summary>
        public PlannedShiftEventModelBase(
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

            ShiftCategory = GetExtendedProperty<string>("category");
            WorkingHours = GetExtendedProperty<double?>("workingHours");
            IsCombinationShift = GetExtendedProperty<bool>("isCombinationShift");
            IsIncludedInCalendarSync = GetExtendedProperty<bool>("isIncludedInCalendarSync");
            IsJourShift = GetExtendedProperty<bool>("isJourShift");
            StatusCode = GetExtendedProperty<int>("statusCode");
            StatusCodeDescription = GetExtendedProperty<string>("statusCodeDescription");
            DepartmentCode = GetExtendedProperty<string>("departmentCode");
            DepartmentShortName = GetExtendedProperty<string>("departmentShortName");
            DepartmentName = GetExtendedProperty<string>("departmentName");
            Comment = GetExtendedProperty<string>("comment");
            GroupCode = GetExtendedProperty<string>("groupCode");
            GroupName = GetExtendedProperty<string>("groupName");
            IsCalloutAvailable = GetExtendedProperty<bool>("isCalloutAvailable");
            IsAbsenceRequestAvailable = GetExtendedProperty<bool>("isAbsenceSelfServiceAvailable");
            IsFreeShift = GetExtendedProperty<bool>("isFreeShift");
        }
    }
}
