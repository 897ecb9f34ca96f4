/*
 * Keeps a selected value consistent with a list property. A trigger registered in the constructor
 * checks the selection against the list, replacing it with the list's own matching item, or with a
 * default when no item matches. Matching uses the supplied comparer, or
 * EqualityComparer<T>.Default when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.HelperModels
{
    public class SingleSelectViewModel<T> : ViewModelBase
    {
        private readonly IListProperty<T> _ListProperty;
        private readonly IProperty<T> _SelectedProperty;
        private readonly IEqualityComparer<T> _EqualityComparer;
        private readonly Func<T> _ProvideDefaultValue;

        public SingleSelectViewModel(IOwnerContext ownerContext,
            IListProperty<T> listProperty, IProperty<T> selectedProperty,
            IEqualityComparer<T> equalityComparer = null, Func<T> provideDefaultValue = null)
            : base(ownerContext)
        {
            if (ownerContext == null) throw new ArgumentNullException(nameof(ownerContext));
            if (listProperty == null) throw new ArgumentNullException(nameof(listProperty));
            if (selectedProperty == null) throw new ArgumentNullException(nameof(selectedProperty));
            
            _ListProperty = listProperty;
            _SelectedProperty = selectedProperty;
            _EqualityComparer = equalityComparer ?? EqualityComparer<T>.Default;
            _ProvideDefaultValue = provideDefaultValue;

            // The trigger reads all four fields, so it is registered only after they are set.
            Trigger(Defer.AsSoonAsPossible, PropertiesChangedTrigger);
        }

        private void PropertiesChangedTrigger()
        {
            RegisterRead(_ListProperty);

            var value = _SelectedProperty.PeekValue;
            // A null selection is left as it is; for a non-nullable value type T this test always
            // passes.
            if (value != null)
            {
                // Wrapping each item as (true, item) lets FirstOrDefault's default tuple (false,
                // default) mean no match, even when the matching item is itself null or default.
                // Example: selection B2 equal to list item B gives (true, B).
                var selectedInItems = _ListProperty
                    .Select(itemValue => (found: true, value: itemValue))
                    .FirstOrDefault(item => _EqualityComparer.Equals(value, item.value));

                if (selectedInItems.found)
                {
                    // The write is skipped when the selection already is the list's instance, so
                    // an equal but distinct object such as B2 is replaced by B.
                    if (!ReferenceEquals(value, selectedInItems.value))
                    {
                        _SelectedProperty.Value = selectedInItems.value;
                    }
                }
                else
                {
                    _SelectedProperty.Value = GetDefaultValue();
                }
            }
        }

        private T GetDefaultValue()
        {
            if (_ProvideDefaultValue != null) return _ProvideDefaultValue();
            return default(T);
        }
    }
}
