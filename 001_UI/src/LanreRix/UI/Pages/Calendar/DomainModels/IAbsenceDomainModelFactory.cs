/*
 * Lets callers get an AbsenceDomainModel without supplying its dependencies themselves.
 */
namespace LanreRix.UI.Pages.Calendar.DomainModels;

public interface IAbsenceDomainModelFactory
{
    AbsenceDomainModel Create();
}
