/*
 * Immutable employee record. The constructor copies seven string values into get-only properties
 * without checking for null or empty.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class EmployeeModel
    {
        public EmployeeModel(string employeeKey, string firstName, string middleName, string lastName, string initials, string nickname, string presence)
        {
            EmployeeKey = employeeKey;
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
            Initials = initials;
            Nickname = nickname;
            Presence = presence;
        }

        public string EmployeeKey { get; }

        public string FirstName { get; }

        public string MiddleName { get; }

        public string LastName { get; }

        public string Initials { get; }

        public string Nickname { get; }

        /// <summary>
        /// Presence is held as a plain string, and this class does not check its values.
        /// </summary>
        public string Presence { get; }
    }
}
