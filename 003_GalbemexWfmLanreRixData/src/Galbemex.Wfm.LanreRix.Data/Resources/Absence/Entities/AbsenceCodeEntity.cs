using System.Collections.Generic;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

/// <summary>
/// Represents the possibility of an employee taking absence, and holds details on how to take benefit from this possibility.
/// </summary>
public sealed class AbsenceCodeEntity
{
    /// <summary>
    /// Temp reference to absenceCode.
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Name of the AbsenceCode.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Short name (Inhouse NameConcept) of the AbsenceCode.
    /// </summary>
    public string ShortName { get; set; }

    /// <summary>
    /// The absence code group this absence code belongs to.
    /// </summary>
    public AbsenceCodeGroupEntity AbsenceGroup { get; set; }

    /// <summary>
    /// Description of the absence code.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Indicates whether or not it is possible to register absence per hour.
    /// </summary>
    public bool AllowRegisterHourAbsence { get; set; }

    /// <summary>
    /// Indicates whether or not it is possible to add a comment.
    /// </summary>
    public bool AllowRegisterComment { get; set; }

    /// <summary>
    /// Gets or sets the default number of days for an absence reason when registered as an absence request in Self Service. This value is used for pre-populating the number of days of a new absence request, but is not used for updating an existing request.
    /// </summary>
    public int? DefaultDaysOfAbsence { get; set; }

    /// <summary>
    /// Order to present selfservices indefinitely.
    /// </summary>
    public int? SortOrder { get; set; }

    /// <summary>
    /// Nullable entity containing details on child requirements for parental leave or temporary care of a child.
    /// </summary>
    public ChildRequirementEntity ChildRequirement { get; set; }

    /// <summary>
    /// Additional properties registered with the absence code
    /// </summary>
    public List<AbsencePropertyEntity> AbsenceProperties { get; set; }
}
