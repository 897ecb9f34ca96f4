/*
 * Builds a read-only view model for one absence code. The constructor checks the inputs, fixes the
 * scalar values, and copies the property list. The icon file name is computed from the group's
 * type through the appearance converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanreRix.UI.Pages.Absence.Converters;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public sealed class AbsenceCodeViewModel : ViewModelBase
    {
        public ChildRequirementModel ChildRequirement { get; }
        public string AbsenceCodeCode { get; }
        public string AbsenceCodeName { get; }
        public bool AllowRegisterHourAbsence { get; }
        public bool AllowRegisterComment { get; }
        public int? DefaultDaysOfAbsence { get; }
        /// <summary>
        /// Built on every read, so code "X" and name "Y" give "X - Y".
        /// </summary>
        public string DisplayName { get { return $"{AbsenceCodeCode} - {AbsenceCodeName}"; } }
        public string Icon24PxFilename { get { return _Icon24PxFilename.Value; } }
        private readonly IReadableProperty<string> _Icon24PxFilename;
        public int SortOrder { get; }
        public IEnumerable<AbsencePropertyViewModel> AbsenceProperties { get; }

        public AbsenceCodeViewModel(IOwnerContext ownerContext, IAbsenceGroupTypeAppearanceConverter absenceGroupTypeAppearanceConverter, string absenceCodeCode, string absenceCodeName,
            bool allowRegisterHourAbsence, bool allowRegisterComment, int? defaultDaysOfAbsence, int? sortOrder, AbsenceCodeGroupViewModel absenceGroup, IEnumerable<AbsencePropertyViewModel> absenceProperties, ChildRequirementModel childRequirement)
            : base(ownerContext)
        {
            // A null or empty code or name throws ArgumentNullException here, so the ?? guards
            // below can never fire.
            if (string.IsNullOrEmpty(absenceCodeCode)) throw new ArgumentNullException(nameof(absenceCodeCode));
            if (string.IsNullOrEmpty(absenceCodeName)) throw new ArgumentNullException(nameof(absenceCodeName));
            this.AbsenceCodeCode = absenceCodeCode ?? throw new ArgumentNullException(nameof(absenceCodeCode));
            this.AbsenceCodeName = absenceCodeName ?? throw new ArgumentNullException(nameof(absenceCodeName));
            this.AllowRegisterHourAbsence = allowRegisterHourAbsence;
            this.AllowRegisterComment = allowRegisterComment;
            this.DefaultDaysOfAbsence = defaultDaysOfAbsence;
            // Only the group's Type is captured, inside the lambda, and the converter maps it to a
            // 24px icon file name.
            this._Icon24PxFilename = this.Computed("Icon24PxFilename", () => absenceGroupTypeAppearanceConverter.ConvertTo24PxIcon(absenceGroup.Type));
            // A missing sort order becomes 32767, the largest Int16 value, so an unordered code
            // gets the highest number.
            this.SortOrder = sortOrder ?? 32767;
            // ToList copies the sequence once, so later changes to the source do not show, and a
            // null sequence throws.
            this.AbsenceProperties = absenceProperties.ToList();
            this.ChildRequirement = childRequirement;
        }
    }
}
