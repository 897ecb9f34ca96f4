namespace Galbemex.Wfm.LanreRix.Logic.Absence.Enums
{
    /// <summary>
    /// How the age limits of a child requirement are counted.
    /// </summary>
    public enum AbsenceChildRequirement
    {
        YearWithinCalendarYear
    }
}
