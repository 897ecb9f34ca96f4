/*
 * Immutable record of an employee who is off duty. It combines the employee's name fields with an
 * off-duty shift key, a department, a deputy flag, a display date and a list of per-date
 * availability entries. The constructor assigns every argument unchanged.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Workbook.Models
{
    public sealed class OffDutyEmployeeModel
    {
        /// <summary>
        /// The seven string parameters from employeeKey to presence come one after another, so
        /// swapping two of them compiles without error.
        /// </summary>
        public OffDutyEmployeeModel(string offDutyShiftKey, DepartmentModel department, bool isDeputy, DateTime displayDate, string employeeKey, string firstName, string middleName, string lastName, string initials, string nickname, string presence, List<AvailabilityModel> availability)
        {
            OffDutyShiftKey = offDutyShiftKey;
            Department = department;
            IsDeputy = isDeputy;
            DisplayDate = displayDate;
            EmployeeKey = employeeKey;
            FirstName = firstName;
            MiddleName = middleName;
            LastName = lastName;
            Initials = initials;
            Nickname = nickname;
            Presence = presence;
            Availability = availability;
        }

        public string OffDutyShiftKey { get; }

        public DepartmentModel Department { get; }

        public bool IsDeputy { get; }

        public DateTime DisplayDate { get; }

        public string EmployeeKey { get; }

        public string FirstName { get; }

        public string MiddleName { get; }

        public string LastName { get; }

        public string Initials { get; }

        public string Nickname { get; }

        public string Presence { get; }

        /// <summary>
        /// Holds whatever list reference the caller passed, including null, because the constructor
        /// does not check it.
        /// </summary>
        public List<AvailabilityModel> Availability { get; }
    }
}
