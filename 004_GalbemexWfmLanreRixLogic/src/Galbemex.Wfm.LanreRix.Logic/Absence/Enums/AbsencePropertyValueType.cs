namespace Galbemex.Wfm.LanreRix.Logic.Absence.Enums
{
    /// <summary>
    /// The input type of an absence property.
    /// </summary>
    public enum AbsencePropertyValueType
    {
        SingleLineString,
        MultiLineString,
        Integer,
        Date,
        Time,
        OptionSelect
    }
}
