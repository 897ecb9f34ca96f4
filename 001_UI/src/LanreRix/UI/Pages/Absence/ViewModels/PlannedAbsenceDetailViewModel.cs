/*
 * Shows one planned absence on its detail page. It forwards the absence group type, code and group
 * from the wrapped event view model. It also turns the group type into an icon and a color through
 * the injected appearance converter, so the page binds to plain values.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.Converters;
using LanreRix.UI.Pages.Common.Models;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Pages.Absence.ViewModels
{
    public sealed class PlannedAbsenceDetailViewModel : AbsenceDetailViewModelBase
    {
        private readonly IAbsenceGroupTypeAppearanceConverter _AbsenceGroupTypeAppearanceConverter;
        private readonly PlannedAbsenceEventViewModel _PlannedAbsence;

        public PlannedAbsenceDetailViewModel(IOwnerContext ownerContext, IAbsenceGroupTypeAppearanceConverter absenceGroupTypeAppearanceConverter, PlannedAbsenceEventViewModel plannedAbsence)
            : base(ownerContext, plannedAbsence)
        {
            _AbsenceGroupTypeAppearanceConverter = absenceGroupTypeAppearanceConverter ?? throw new ArgumentNullException(nameof(absenceGroupTypeAppearanceConverter));
            _PlannedAbsence = plannedAbsence;
        }

        public override AbsenceGroupType AbsenceGroupType => _PlannedAbsence.AbsenceGroupType;
        /// <summary>
        /// The icon and the color are worked out again from the current group type on every read;
        /// neither is cached.
        /// </summary>
        public override string AbsenceGroupType80PxIcon => _AbsenceGroupTypeAppearanceConverter.ConvertTo80PxIcon(AbsenceGroupType);
        public Color AbsenceGroupTypeColor => _AbsenceGroupTypeAppearanceConverter.ConvertToColor(AbsenceGroupType);
        public string AbsenceCode => _PlannedAbsence.AbsenceCode;
        public string AbsenceGroup => _PlannedAbsence.AbsenceGroup;
    }
}
