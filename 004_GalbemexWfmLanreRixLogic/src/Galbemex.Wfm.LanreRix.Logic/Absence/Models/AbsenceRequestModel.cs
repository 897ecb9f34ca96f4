/*
 * Absence request combining its period, day count, department, absence code, status, optional
 * shift, comment, child and property values, with the required parts checked when it is built.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsenceRequestModel
    {
        public AbsenceRequestModel(string key, int numberOfAbsenceDays, DateTime start, DateTime end, bool isAllDayEvent, Models.AbsenceDepartmentModel department, Models.AbsenceCodeModel absenceCode, string shiftKey, AbsenceRequestStatusModel requestStatus, string comment, string childKey, IEnumerable<AbsencePropertyValueModel> absencePropertyValues)
        {
            // Only the key must be non-empty; department, absence code and status must be
            // non-null, while shift key, comment, child key and property values may be null.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }

            Key = key;
            NumberOfAbsenceDays = numberOfAbsenceDays;
            // Start and end are stored without checking that end is not before start, and the day
            // count is not derived from them.
            Start = start;
            End = end;
            IsAllDayEvent = isAllDayEvent;
            Department = department ?? throw new ArgumentNullException(nameof(department));
            AbsenceCode = absenceCode ?? throw new ArgumentNullException(nameof(absenceCode));
            ShiftKey = shiftKey;
            RequestStatus = requestStatus ?? throw new ArgumentNullException(nameof(requestStatus));
            Comment = comment;
            ChildKey = childKey;
            AbsencePropertyValues = absencePropertyValues;
        }

        public string Key { get; }

        public int NumberOfAbsenceDays { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public bool IsAllDayEvent { get; }

        public Models.AbsenceDepartmentModel Department { get; }

        public Models.AbsenceCodeModel AbsenceCode { get; }

        /// <summary>
        /// ShiftKey is the only settable property, so after construction the model can change only
        /// through it.
        /// </summary>
        public string ShiftKey { get; set; }

        public AbsenceRequestStatusModel RequestStatus { get; }

        public string Comment { get; }

        public string ChildKey { get; }

        public IEnumerable<AbsencePropertyValueModel> AbsencePropertyValues { get; }

    }
}
