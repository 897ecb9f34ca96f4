/*
 * Immutable child record with a key, a birth date and three name parts; the key is the last
 * constructor argument and no argument is checked.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Absence.Models
{
    public sealed class ChildModel
    {
        public ChildModel(DateTime birthDate, string firstName, string middleName, string lastName, string key)
        {
            Key = key;
            Birthdate = birthDate;
            Firstname = firstName;
            Middlename = middleName;
            Lastname = lastName;
        }

        public string Key { get; }

        public DateTime Birthdate { get; }

        public string Firstname { get; }

        public string Middlename { get; }

        public string Lastname { get; }
    }
}
