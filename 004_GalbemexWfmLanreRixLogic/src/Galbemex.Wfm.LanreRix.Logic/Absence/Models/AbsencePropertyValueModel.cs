/*
 * Immutable key and value pair holding one property value of an absence request; neither argument
 * is checked, so both may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class AbsencePropertyValueModel
    {
        public AbsencePropertyValueModel(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }
}
