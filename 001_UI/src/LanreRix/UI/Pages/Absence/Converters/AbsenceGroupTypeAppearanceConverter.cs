/*
 * Maps an absence group type to an icon file name and a colour. Vacation, sickness and time off
 * each have their own; every other value falls back to a shared icon and warm gray.
 */
using Galbemex.Wfm.LanreRix.Logic.Calendar.Enums;
using LanreRix.Constants;
using Microsoft.Maui.Graphics;

namespace LanreRix.UI.Pages.Absence.Converters;

/// <summary>
///     The icon and colour that show an absence group type (vacation, sickness, time off).
/// </summary>
public sealed class AbsenceGroupTypeAppearanceConverter : IAbsenceGroupTypeAppearanceConverter
{
    /// <summary>
    /// The file name is the group's icon name plus a size suffix, e.g. Vacation gives
    /// absence_vacation_24px.png here and absence_vacation_80px.png below.
    /// </summary>
    public string ConvertTo24PxIcon(AbsenceGroupType absenceGroupType) => $"{IconName(absenceGroupType)}_24px.png";

    public string ConvertTo80PxIcon(AbsenceGroupType absenceGroupType) => $"{IconName(absenceGroupType)}_80px.png";

    public Color ConvertToColor(AbsenceGroupType absenceGroupType) => absenceGroupType switch
    {
        AbsenceGroupType.Vacation => GalbemexColors.GalbemexYellow,
        AbsenceGroupType.Sickness => GalbemexColors.GalbemexPurple,
        AbsenceGroupType.TimeOff => GalbemexColors.Blue,
        _ => GalbemexColors.GalbemexWarmGray
    };

    private static string IconName(AbsenceGroupType absenceGroupType) => absenceGroupType switch
    {
        AbsenceGroupType.Vacation => "absence_vacation",
        AbsenceGroupType.Sickness => "absence_sickness",
        AbsenceGroupType.TimeOff => "absence_timeoff",
        _ => "absence_other"
    };
}
