/*
 * Contract grouping event view models into a lookup keyed by DateTime.
 */
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Common.Factories
{
    public interface IEventViewModelLookupFactory
    {
        ILookup<DateTime, IEventViewModel> Create(IEnumerable<IEventViewModel> eventViewModels);
    }
}
