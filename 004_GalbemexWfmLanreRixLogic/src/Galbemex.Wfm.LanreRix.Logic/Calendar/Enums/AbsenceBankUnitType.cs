namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Enums
{
    /// <summary>
    /// The unit of an absence bank value.
    /// </summary>
    public enum AbsenceBankUnitType
    {
        Unspecified,
        Days,
        Hours,
        Custom
    }
}
