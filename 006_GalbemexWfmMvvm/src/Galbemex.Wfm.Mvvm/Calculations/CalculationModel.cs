/*
 * Turns a DynamicObject into a bag of named values that springs into being on first assignment,
 * each value backed by a property of a private inner ViewModel. Assigning a parameterless Func
 * creates a read-only computed entry. Assigning any other value creates a plain property, or
 * updates the one already stored under that name. Change notifications from the inner ViewModel
 * are forwarded as this object's own PropertyChanged. Names starting with an underscore are left
 * out of forwarding, enumeration and member listing. Dispose detaches the forwarding handler
 * before disposing the ViewModel.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Calculations {
    public sealed class CalculationModel : DynamicObject, IProperty, INotifyPropertyChanged, IDisposable, IEnumerable<KeyValuePair<string, object>> {
        /// <summary>
        /// The inner ViewModel creates and owns every property object. The two dictionaries only
        /// index those same objects by member name, split by whether the entry can be written.
        /// </summary>
        private readonly ViewModel _ViewModel;
        private readonly Dictionary<string, IProperty<object>> _Properties = new Dictionary<string, IProperty<object>>();
        private readonly Dictionary<string, IReadableProperty<object>> _ComputedProperties = new Dictionary<string, IReadableProperty<object>>();

        public CalculationModel(IOwnerContext ownerContext = null) {
            _ViewModel = new ViewModel(ownerContext);
            _ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == null || e.PropertyName.StartsWith("_")) {
                // we do not expose properties of the ViewModel set to "Hidden-_properties"
                return;
            }
            // Copying the event to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged == null) {
                return;
            }
            propertyChanged(this, e);
        }

        /// <summary>
        /// Hands out the inner ViewModel's bus, so observers attached through this model receive
        /// the events of all its dynamic properties.
        /// </summary>
        IPropertyEventBus IProperty.PropertyEventBus { get {
            return ((IProperty)_ViewModel).PropertyEventBus;
        } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Exists only so the outer class can call the base Property&lt;object&gt; and
        /// Computed&lt;object&gt; methods with a name known at run time.
        /// </summary>
        private class ViewModel : ViewModelBase {
            public ViewModel(IOwnerContext ownerContext) : base(ownerContext) {
            }

            public IProperty<object> AddProperty(string name, object value) {
                return Property<object>(name, value);
            }

            public IReadableProperty<object> AddComputed(string name, Func<object> getter) {
                return Computed<object>(name, getter);
            }
        }

        public void Dispose() {
            _ViewModel.PropertyChanged -= ViewModelPropertyChanged;
            _ViewModel.Dispose();
        }

        /// <summary>
        /// Resolution order: a real member via base, then update of an existing plain property,
        /// then rejection of a computed name, then creation. For example, model.Total =
        /// (Func&lt;int&gt;)(() =&gt; 3) stores a computed entry, and a later model.Total = 5
        /// throws. Only the one-type-argument Func&lt;&gt; matches: a Func&lt;int,int&gt; has
        /// definition Func&lt;,&gt;, so it is stored as an ordinary value.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value) {
            if (base.TrySetMember(binder, value)) {
                return true;
            }
            if (binder.Name == null) {
                return false;
            }
            IProperty<object> currentValue;
            if (_Properties.TryGetValue(binder.Name, out currentValue)) {
                currentValue.Value = value;
                return true;
            }
            if (_ComputedProperties.ContainsKey(binder.Name)) {
                throw new InvalidOperationException("Cannot change the value of a computed expression");
            }
            if (value != null) {
                Type valueType = value.GetType();
                if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Func<>)) {
                    // We store provided computations, to be able to return them directly as IReadableProperty
                    dynamic computed = value;
                    _ComputedProperties[binder.Name] = _ViewModel.AddComputed(binder.Name, () => computed());
                    return true;
                }
            }
            _Properties[binder.Name] = _ViewModel.AddProperty(binder.Name, value);
            return true;
        }

        /// <summary>
        /// Plain properties are checked before computed ones. An unknown name returns false with a
        /// null value, so the C# dynamic binder throws RuntimeBinderException at the call site.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object value) {
            if (base.TryGetMember(binder, out value)) {
                return true;
            }
            if (binder.Name == null) {
                value = null;
                return false;
            }
            IProperty<object> property;
            if (_Properties.TryGetValue(binder.Name, out property)) {
                value = property.Value;
                return true;
            }
            IReadableProperty<object> computedProperty;
            if (_ComputedProperties.TryGetValue(binder.Name, out computedProperty)) {
                value = computedProperty.Value;
                return true;
            }
            value = null;
            return false;
        }

        /// <summary>
        /// A lazy iterator that yields plain entries first, then computed ones, reading Value at
        /// the moment each pair is produced. Adding a new member while this is being enumerated
        /// makes the Dictionary enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() {
            foreach (KeyValuePair<string, IProperty<object>> kvp in _Properties) {
                if (!kvp.Key.StartsWith("_")) {
                    yield return new KeyValuePair<string, object>(kvp.Key, kvp.Value.Value);
                }
            }
            foreach (KeyValuePair<string, IReadableProperty<object>> kvp in _ComputedProperties) {
                if (!kvp.Key.StartsWith("_")) {
                    yield return new KeyValuePair<string, object>(kvp.Key, kvp.Value.Value);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        /// <summary>
        /// Uses the same underscore filter and order as GetEnumerator, so listed member names match
        /// the enumerated pairs.
        /// </summary>
        public override IEnumerable<string> GetDynamicMemberNames() {
            foreach (KeyValuePair<string, IProperty<object>> kvp in _Properties) {
                if (!kvp.Key.StartsWith("_")) {
                    yield return kvp.Key;
                }
            }
            foreach (KeyValuePair<string, IReadableProperty<object>> kvp in _ComputedProperties) {
                if (!kvp.Key.StartsWith("_")) {
                    yield return kvp.Key;
                }
            }
        }
    }
}
