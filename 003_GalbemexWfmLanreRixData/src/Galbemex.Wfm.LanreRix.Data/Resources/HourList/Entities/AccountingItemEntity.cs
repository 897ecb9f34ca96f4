/*
 * Holds one timesheet item as the timesheet routes return it: its key, start and end times, shift
 * code, reason, status, department, comments, signing flags and a list of cost detail rows.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.HourList.Entities;

public sealed class AccountingItemEntity
{
    public string Key { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public string ShiftCode { get; set; }
    public ReasonCodeEntity Reason { get; set; }
    public StatusCodeEntity Status { get; set; }
    public Department Department { get; set; }
    public List<CommentEntity> Comments { get; set; }
    public string EmployeeSignature { get; set; }
    public bool AllowSigning { get; set; }
    public List<AccountingItemDetailEntity> Details { get; set; }

    public bool IsFullySignedByEmployee { get; set; }
}
