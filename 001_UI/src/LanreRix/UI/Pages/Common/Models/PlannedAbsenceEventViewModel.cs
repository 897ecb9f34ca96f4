/*
 * Calendar view model for a planned absence. It passes on the model's absence group type, code and
 * group name, is shown in warm gray instead of the base ocean blue, and is named with the
 * localized absence term.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using LanreRix.Constants;
using LanreRix.Resources;
using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class PlannedAbsenceEventViewModel : EventViewModelBase<PlannedAbsenceEventModelBase>
    {
        public PlannedAbsenceEventViewModel(IOwnerContext ownerContext, PlannedAbsenceEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public AbsenceGroupType AbsenceGroupType => EventModel.AbsenceGroupType;

        public string AbsenceCode => EventModel.AbsenceCode;

        public string AbsenceGroup => EventModel.AbsenceGroup;

        public override Color CalendarStatusColor => GalbemexColors.GalbemexWarmGray;

        public override string EventTypeDescription => AppLocalization.Term_Absence;
    }
}
