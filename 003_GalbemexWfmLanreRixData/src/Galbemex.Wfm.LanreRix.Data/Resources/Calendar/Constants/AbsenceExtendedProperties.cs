/*
 * Names the string keys for absence extended properties: partial percentage, code, group and group
 * type, calendar and statistic days, bank value and unit, custom unit, and the hour-absence flag.
 * Being public const, these values are compiled into calling assemblies, so changing one means
 * rebuilding them.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Constants;

public static class AbsenceExtendedProperties
{
    public const string PartlyPercent = "partlyPercent";
    public const string AbsenceCode = "absenceCode";
    public const string AbsenceGroup = "absenceGroup";
    public const string AbsenceGroupType = "absenceGroupType";
    public const string AbsenceCalendarDays = "absenceCalendarDays";
    public const string AbsenceBankValue = "absenceBankValue";
    public const string AbsenceStatisticDays = "absenceStatisticDays";
    public const string AbsenceBankUnit = "absenceBankUnit";
    public const string AbsenceCustomUnit = "absenceCustomUnit";
    public const string AbsenceIsHourAbsence = "absenceIsHourAbsence";
}
