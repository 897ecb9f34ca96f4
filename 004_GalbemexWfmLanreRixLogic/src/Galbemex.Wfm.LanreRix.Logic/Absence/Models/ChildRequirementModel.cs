using Galbemex.Wfm.LanreRix.Logic.Absence.Enums;

namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    /// <summary>
    /// Describes a child condition on an absence code. Both age bounds are nullable, so either may
    /// be absent, and no order between them is enforced here.
    /// </summary>
    public sealed class ChildRequirementModel
    {
        public ChildRequirementModel(AbsenceChildRequirement requirementType, int? minimumAge, int? maximumAge) 
        {
            RequirementType = requirementType;
            MinimumAge = minimumAge;
            MaximumAge = maximumAge;
        }

        /// <summary>The type of requirement</summary>
        public AbsenceChildRequirement RequirementType { get; }

        /// <summary>The minimum age that must be satisfied.</summary>
        /// <remarks>Only used for the Age requirement type</remarks>
        public int? MinimumAge { get; }

        /// <summary>The maximum age that must be satisfied.</summary>
        /// <remarks>Only used for the Age requirement type</remarks>
        public int? MaximumAge { get; }
    }
}
