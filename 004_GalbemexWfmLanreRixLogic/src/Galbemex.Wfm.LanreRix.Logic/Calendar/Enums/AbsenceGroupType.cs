namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Enums
{
    /// <summary>
    /// The type of an absence group.
    /// </summary>
    public enum AbsenceGroupType
    {
        Unspecified,
        Vacation,
        Sickness,
        TimeOff
    }
}
