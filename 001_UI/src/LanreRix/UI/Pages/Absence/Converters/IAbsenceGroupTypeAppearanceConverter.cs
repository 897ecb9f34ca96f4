/*
 * Icon files at two sizes and a colour for an absence group type, so the view models can be given
 * any implementation.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Pages.Absence.Converters;

public interface IAbsenceGroupTypeAppearanceConverter
{
    string ConvertTo24PxIcon(AbsenceGroupType absenceGroupType);

    string ConvertTo80PxIcon(AbsenceGroupType absenceGroupType);

    Color ConvertToColor(AbsenceGroupType absenceGroupType);
}
