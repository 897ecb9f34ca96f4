/*
 * Immutable description of one absence code, checked when it is built and linked to its group, an
 * optional child requirement and its property definitions.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsenceCodeModel
    {

        public AbsenceCodeModel(string code, string name, string shortName, string description, bool allowRegisterHourAbsence, bool allowRegisterComment, int? defaultDaysOfAbsence, int? sortOrder, ChildRequirementModel childRequirement, IEnumerable<AbsencePropertyModel> absenceProperties, Absence.Models.AbsenceCodeGroupModel absenceGroup)
        {
            // Code and name must be non-empty, and an empty string also throws
            // ArgumentNullException rather than ArgumentException, so callers see the same
            // exception type for null and empty.
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException(nameof(code));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Code = code;
            Name = name;
            ShortName = shortName;
            Description = description;
            AllowRegisterHourAbsence = allowRegisterHourAbsence;
            AllowRegisterComment = allowRegisterComment;
            DefaultDaysOfAbsence = defaultDaysOfAbsence;
            SortOrder = sortOrder;
            ChildRequirement = childRequirement;
            // Properties and group are required references, while ShortName, Description,
            // ChildRequirement and the two nullable numbers may be null; an empty properties
            // sequence is accepted.
            AbsenceProperties = absenceProperties ?? throw new ArgumentNullException(nameof(absenceProperties));
            AbsenceGroup = absenceGroup ?? throw new ArgumentNullException(nameof(absenceGroup));
        }

        public string Code { get; }

        public string Name { get; }

        public string ShortName { get; }

        public string Description { get; }

        public bool AllowRegisterHourAbsence { get; }

        public bool AllowRegisterComment { get; }

        public int? DefaultDaysOfAbsence { get; }

        public int? SortOrder { get; }

        public ChildRequirementModel ChildRequirement { get; }

        /// <summary>
        /// The sequence is stored as passed, so a lazy query given here runs again on each
        /// enumeration.
        /// </summary>
        public IEnumerable<AbsencePropertyModel> AbsenceProperties { get; }

        public Absence.Models.AbsenceCodeGroupModel AbsenceGroup { get; }
    }
}
