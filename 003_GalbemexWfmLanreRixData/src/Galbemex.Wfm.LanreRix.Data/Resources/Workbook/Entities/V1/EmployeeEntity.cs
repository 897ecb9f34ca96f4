/*
 * Carries the employee on a working shift: a key, name parts, initials, nickname and presence, all
 * as strings.
 */
namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class EmployeeEntity
{
    public string EmployeeKey { get; set; }

    public string FirstName { get; set; }

    public string MiddleName { get; set; }

    public string LastName { get; set; }

    public string Initials { get; set; }

    public string Nickname { get; set; }

    public string Presence { get; set; }
}
