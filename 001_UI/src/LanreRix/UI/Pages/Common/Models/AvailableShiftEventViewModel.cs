/*
 * Calendar view model for an available shift. It passes on the model's yes-please flag, comment
 * and remark, and derives a subtitle, a remark flag and a status icon from them.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Common.Models
{
    public sealed class AvailableShiftEventViewModel : EventViewModelBase<Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models.AvailableShiftEventModelBase>
    {
        public AvailableShiftEventViewModel(IOwnerContext ownerContext, Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models.AvailableShiftEventModelBase model, DateTime? displayDate = null)
            : base(ownerContext, model, displayDate)
        {
        }

        public bool YesPlease => EventModel.YesPlease;

        /// <summary>
        /// A null comment becomes an empty string, so bindings never get null.
        /// </summary>
        public string YesPleaseComment => EventModel.YesPleaseComment ?? string.Empty;

        public string Remark => EventModel.Remark;

        /// <summary>
        /// Joins code and category with a space, then trims, so a missing part leaves no stray
        /// space: code "N" with an empty category gives "N".
        /// </summary>
        public string InfoWidgetSubTitle => $"{EventModel.ShiftCode} {EventModel.ShiftCategory}".Trim();

        public override bool HasShiftRemark => !string.IsNullOrWhiteSpace(EventModel.Remark);

        public override string EventStatusIconFilename => YesPlease ? "symb_yes_please_12px.png" : string.Empty;
    }
}
