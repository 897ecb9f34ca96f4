/*
 * Lets callers get a CalloutDomainModel without supplying its dependencies themselves.
 */
using LanreRix.UI.Pages.Callouts.Models;

namespace LanreRix.UI.Pages.Calendar.DomainModels;

public interface ICalloutDomainModelFactory
{
    CalloutDomainModel Create();
}
