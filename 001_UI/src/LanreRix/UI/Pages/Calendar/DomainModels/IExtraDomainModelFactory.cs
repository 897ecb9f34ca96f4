/*
 * Lets callers get a CreateExtraRequestDomainModel without supplying its dependencies themselves.
 */
namespace LanreRix.UI.Pages.Calendar.DomainModels;

public interface IExtraDomainModelFactory
{
    CreateExtraRequestDomainModel Create();
}
