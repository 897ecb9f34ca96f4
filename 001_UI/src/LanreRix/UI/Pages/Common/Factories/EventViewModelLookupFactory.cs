using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Common.Factories
{
    /// <summary>
    ///     Groups event view models by the date they show on.
    /// </summary>
    public sealed class EventViewModelLookupFactory : IEventViewModelLookupFactory
    {
        /// <summary>
        /// Events are keyed by the date part of DisplayDate. An event appears only under the date
        /// its view model shows on, not under every day it spans. Null input throws.
        /// </summary>
        public ILookup<DateTime, IEventViewModel> Create(IEnumerable<IEventViewModel> eventViewModels)
        {
            return (eventViewModels ?? throw new ArgumentNullException(nameof(eventViewModels)))
                .ToLookup(p => p.DisplayDate.Date);
        }
    }
}
