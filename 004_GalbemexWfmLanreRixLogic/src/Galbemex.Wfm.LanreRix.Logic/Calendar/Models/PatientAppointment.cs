using Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Entities;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents a single appointment item for a patient.
    /// </summary>
    /// <param name="entity">The appointment entity to get the information from.</param>
    public sealed record PatientAppointment(PatientAppointmentEntity entity)
    {
        private readonly PatientAppointmentEntity? _Entity = entity ?? throw new ArgumentNullException(nameof(entity));

        private readonly string _DisplayText = $"{entity.Start:t} - {entity.End:t}";

        /// <summary>
        /// The start time of this appointment.
        /// </summary>
        public DateTime Start => _Entity!.Start;

        /// <summary>
        /// The end time of this appointment.
        /// </summary>
        public DateTime End => _Entity!.End;

        /// <summary>
        /// Gets a formatted display text for a single appointment.
        /// </summary>
        /// <returns></returns>
        public string DisplayText => _DisplayText;
    }
}
