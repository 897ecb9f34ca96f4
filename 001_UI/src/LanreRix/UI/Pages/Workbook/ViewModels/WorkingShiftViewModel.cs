using System;
using Galbemex.Wfm.LanreRix.Logic.Workbook.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Workbook.ViewModels
{
    /// <summary>
    /// ViewModel for a single working shift row in the workbook.
    /// </summary>
    public sealed class WorkingShiftViewModel : AppViewModelBase
    {
        private readonly WorkingShiftModel _Model;

        /// <summary>
        /// Creates an instance of <see cref="WorkingShiftViewModel"/>
        /// </summary>
        public WorkingShiftViewModel(IOwnerContext ownerContext, WorkingShiftModel model) : base(ownerContext)
        {
            _Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// The key of the shift.
        /// </summary>
        public String ShiftKey => _Model.ShiftKey;

        /// <summary>
        /// The day the shift is shown on.
        /// </summary>
        public DateTime DisplayDate => _Model.DisplayDate;

        /// <summary>
        /// The name of the employee working the shift.
        /// </summary>
        public String EmployeeName => $"{_Model.Employee?.LastName}, {_Model.Employee?.FirstName} {_Model.Employee?.MiddleName}";

        /// <summary>
        /// The shift code.
        /// </summary>
        public String ShiftCode => _Model.ShiftCode;

        /// <summary>
        /// The workbook column the shift is listed under.
        /// </summary>
        public String ColumnName => _Model.Column?.Name;

        public DateTime Start => _Model.Start;

        public DateTime End => _Model.End;
    }
}
