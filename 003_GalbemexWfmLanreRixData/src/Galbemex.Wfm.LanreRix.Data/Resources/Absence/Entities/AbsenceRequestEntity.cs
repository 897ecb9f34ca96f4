using System.Collections.Generic;
using Newtonsoft.Json;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;
/// <summary>
/// Represents an absence request for an employee.
/// </summary>
public sealed class AbsenceRequestEntity
{
    /// <summary>
    /// Key of absence request.
    /// </summary>
    [JsonProperty("selfServiceKey")]
    public string Key { get; set; }

    /// <summary>
    /// Number of absence days.
    /// </summary>
    [JsonProperty("numberOfAbsenceDays")]
    public int NumberOfAbsenceDays { get; set; }

    /// <summary>
    /// Start date and time of absence request.
    /// </summary>
    [JsonProperty("from")]
    public EventDateTime Start { get; set; }

    /// <summary>
    /// End date and time of absence request.
    /// </summary>
    [JsonProperty("to")]
    public EventDateTime End { get; set; }

    /// <summary>
    /// Department where absence is registered.
    /// </summary>
    [JsonProperty("department")]
    public SelfServiceDepartment Department { get; set; }

    /// <summary>
    /// Absence reason, represents the possibility of an employee taking absence, and holds details on how to take benefit from this possibility.
    /// </summary>
    [JsonProperty("absenceCode")]
    public AbsenceCodeEntity AbsenceCode { get; set; }

    /// <summary>
    /// Status of request. Valid values are "pendingNew" and "pendingModification".
    /// </summary>
    [JsonProperty("status")]
    public Status RequestStatus { get; set; }

    /// <summary>
    /// Optional comment for absence request.
    /// </summary>
    [JsonProperty("comment")]
    public string Comment { get; set; }

    /// <summary>
    /// Optional key if a reference to a shift exist.
    /// </summary>
    [JsonProperty("shiftKey")]
    public string ShiftKey { get; set; }

    /// <summary>
    /// Optional key if the absence request is for a child (or subscribes to a child)
    /// </summary>
    [JsonProperty("childKey")]
    public string ChildKey { get; set; }

    /// <summary>
    /// Additional values specific to the absence code.
    /// </summary>
    /// <remarks>
    /// Can be supplied by absenceCode entity when getting all absence codes for department or single absence code
    /// </remarks>
    [JsonProperty("absencePropertyValues")]
    public IEnumerable<AbsencePropertyValueEntity> AbsencePropertyValues { get; set; }
}
