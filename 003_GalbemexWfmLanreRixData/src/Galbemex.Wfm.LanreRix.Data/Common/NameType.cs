/*
 * Distinguishes the first, middle and last parts of a person's name.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common;

public enum NameType
{
    FirstName,
    MiddleName,
    LastName
}
