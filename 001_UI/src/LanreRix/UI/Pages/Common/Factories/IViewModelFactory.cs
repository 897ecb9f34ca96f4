/*
 * Maps models to view models under an owner context; both type parameters must be reference types.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace LanreRix.UI.Pages.Common.Factories
{
    public interface IViewModelFactory<TModel, TViewModel>
        where TModel : class
        where TViewModel : class
    {
        IEnumerable<TViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<TModel> models);
    }
}
