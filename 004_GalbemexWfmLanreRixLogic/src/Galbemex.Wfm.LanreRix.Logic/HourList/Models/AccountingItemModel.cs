/*
 * Immutable accounting item as seen by the logic layer: its time span, shift, reason, status,
 * department, comments, signing state and detail lines, all set once in the constructor.
 */
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.HourList.Models
{
    public sealed class AccountingItemModel
    {
        public AccountingItemModel(string key,
            DateTime start,
            DateTime end,
            string shiftCode,
            ReasonCodeModel reason,
            StatusCodeModel status,
            DepartmentModel department,
            IEnumerable<CommentModel> comments,
            string employeeSignature,
            bool allowSigning,
            bool isFullysignedByEmployee,
            IEnumerable<AccountingItemDetailModel> details)
        {
            // Only the key is null-checked; the other reference arguments are stored as given,
            // including sequences that may be lazy.
            Key = key ?? throw new ArgumentNullException(nameof(key));
            Start = start;
            End = end;
            ShiftCode = shiftCode;
            Reason = reason;
            Status = status;
            Department = department;
            Comments = comments;
            EmployeeSignature = employeeSignature;
            AllowSigning = allowSigning;
            IsFullySignedByEmployee = isFullysignedByEmployee;
            Details = details;
        }

        public string Key { get; }
        public DateTime Start { get; }
        public DateTime End { get; }
        /// <summary>
        /// 24-hour times with the date dropped: Start 08:00 and End 16:30 give "08:00-16:30", and a
        /// shift from 22:00 to 06:00 the next day gives "22:00-06:00".
        /// </summary>
        public string ShiftCodePeriod => $"{Start:HH:mm}-{End:HH:mm}";
        public string ShiftCode { get; }
        public ReasonCodeModel Reason { get; }
        public StatusCodeModel Status { get; }
        public DepartmentModel Department { get; }
        public IEnumerable<CommentModel> Comments { get; }
        public string EmployeeSignature { get; }
        public bool AllowSigning { get; }
        public bool IsFullySignedByEmployee { get; }
        public IEnumerable<AccountingItemDetailModel> Details { get; }
    }
}
