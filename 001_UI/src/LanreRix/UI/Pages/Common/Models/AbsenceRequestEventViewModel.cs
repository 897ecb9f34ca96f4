/*
 * Calendar view model for an absence request: it adds the absence group type and code from its
 * model and names the event with the localized absence term, while status, comments and icon come
 * from the request base.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using LanreRix.Resources;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class AbsenceRequestEventViewModel : RequestEventViewModelBase<AbsenceRequestEventModel>
    {
        public AbsenceRequestEventViewModel(IOwnerContext ownerContext, AbsenceRequestEventModel model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public AbsenceGroupType AbsenceGroupType => EventModel.AbsenceGroupType;

        public string AbsenceCode => EventModel.AbsenceCode;

        public override string EventTypeDescription => AppLocalization.Term_Absence;
    }
}
