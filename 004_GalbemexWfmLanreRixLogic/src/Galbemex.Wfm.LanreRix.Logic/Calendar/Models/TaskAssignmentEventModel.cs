using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Entities;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents event parameters of a task.
    /// </summary>
    public sealed class TaskAssignmentEventModel : PlannedEventModel
    {
        private readonly string _Location;

        /// <summary>
        /// Gets the description if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise null.
        /// </summary>
        public string? Description { get; }

        /// <summary>
        /// Gets the comment if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise null.
        /// </summary>
        public string? Comment { get; }

        /// <summary>
        /// Gets the <see cref="PatientAppointment"/>s if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise an empty enumerable.
        /// </summary>
        public IEnumerable<PatientAppointment> PatientAppointments { get; }

        /// <inheritdoc cref="EventModelBase.Location"/>
        /// <remarks>
        /// If the departmentCode and the departmentName properties are available,
        /// and they differ from base location, a star is prepended to the location string
        /// </remarks>
        public override string Location => GetExecutingLocation();

        /// <summary>
        /// Initializes a new instance of <see cref="TaskAssignmentEventModel"/>.
        /// </summary>
        public TaskAssignmentEventModel(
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
            _Location = location;
            Description = GetExtendedProperty<string>("description");
            Comment = GetExtendedProperty<string>("taskComment");
            PatientAppointments = from entity in GetPatientAppointmentEntities()
                                  select new PatientAppointment(entity);
        }

        private string GetExecutingLocation()
        {
            var departmentCode = GetExtendedProperty<string>("taskExecutingDepartmentCode");
            var departmentName = GetExtendedProperty<string>("taskExecutingDepartmentName");

            if (!string.IsNullOrEmpty(departmentCode) && !string.IsNullOrEmpty(departmentName))
            {
                var executingLocation = departmentCode + " - " + departmentName;
                if (executingLocation != _Location)
                {
                    return "*" + executingLocation;
                }
            }

            return _Location;
        }

        private List<PatientAppointmentEntity> GetPatientAppointmentEntities()
        {
            return GetExtendedProperty<List<PatientAppointmentEntity>>("patientAppointments") ?? new List<PatientAppointmentEntity>();
        }
    }
}
