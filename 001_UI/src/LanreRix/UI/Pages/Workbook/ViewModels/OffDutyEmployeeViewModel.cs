using System;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;

using Galbemex.Wfm.Mvvm;

namespace LanreRix.UI.Pages.Workbook.ViewModels
{
    /// <summary>
    /// ViewModel for a single off-duty employee row.
    /// </summary>
    public sealed class OffDutyEmployeeViewModel : AppViewModelBase
    {
        private readonly IProperty<OffDutyEmployeeModel> _Model;
        private readonly IReadableProperty<string>       _ShiftKey;
        private readonly IReadableProperty<string>       _ShiftCode;
        private readonly IReadableProperty<string>       _EmployeeName;
        private readonly IReadableProperty<DateTime>     _DisplayDate;

        /// <summary>
        /// Creates an instance of <see cref="OffDutyEmployeeViewModel"/>
        /// </summary>
        public OffDutyEmployeeViewModel(IOwnerContext ownerContext, OffDutyEmployeeModel model) : base(ownerContext)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _Model        = Property(nameof(Model), model);
            _ShiftKey     = Property(nameof(ShiftKey), model.OffDutyShiftKey);
            _ShiftCode    = Property(nameof(ShiftCode), String.Empty);
            _EmployeeName = Property(nameof(EmployeeName), $"{model.LastName}, {model.FirstName} {model.MiddleName}");
            _DisplayDate  = Property(nameof(DisplayDate), model.DisplayDate);
        }

        /// <summary>
        /// The employee model.
        /// </summary>
        internal OffDutyEmployeeModel Model
        {
            get { return _Model.Value; }
            set { _Model.Value = value; }
        }

        /// <summary>
        /// The shift key associated with this off duty employee record.
        /// </summary>
        public String ShiftKey
        {
            get { return _ShiftKey.Value; }
        }

        /// <summary>
        /// The shift code associated with this employee for the displayed date.
        /// </summary>
        public String ShiftCode
        {
            get { return _ShiftCode.Value; }
        }

        /// <summary>
        /// The employees name.
        /// </summary>
        public String EmployeeName
        {
            get { return _EmployeeName.Value; }
        }

        /// <summary>
        /// The date shown for this employee.
        /// </summary>
        public DateTime DisplayDate
        {
            get { return _DisplayDate.Value; }
        }
    }
}
