/*
 * Holds the properties of one view model with optional names and announces each registration.
 * Register stores every property in a property-to-name map, adds named ones to a reverse
 * name-to-property map, raises PropertyRegistered with NamedPropertyRegisteredEventArgs or plain
 * PropertyRegisteredEventArgs, and remembers owned properties that are disposable so Dispose can
 * release them.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.InternalHelpers
{
    public class PropertyRegisteredEventArgs : EventArgs
    {
        private readonly IProperty _Property;

        public PropertyRegisteredEventArgs(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            _Property = property;
        }
        
        public IProperty Property => _Property;
    }

    public class NamedPropertyRegisteredEventArgs : PropertyRegisteredEventArgs
    {
        private readonly string _Name;

        public NamedPropertyRegisteredEventArgs(IProperty property, string name)
            : base(property)
        {
            if(name == null) throw new ArgumentNullException(nameof(name));

            _Name = name;
        }

        public string Name => _Name;
    }

    internal sealed class ViewModelProperties : DisposableMvvmBase
    {
        public event EventHandler<PropertyRegisteredEventArgs> PropertyRegistered;

        public void Register(IProperty property, string name, PropertyOwnership ownership)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));
            
            // Null, empty and whitespace names all count as no name, so such properties are stored
            // with a null name and never reach the name lookup.
            if (!string.IsNullOrWhiteSpace(name))
            {
                // Dictionary.Add throws ArgumentException if the property, or for named ones the
                // name, is already registered.
                _PropertyNames.Add(property, name);
                _PropertiesByNames.Add(name, property);
                OnPropertyRegistered(new NamedPropertyRegisteredEventArgs(property, name));
            }
            else
            {
                _PropertyNames.Add(property, null);
                OnPropertyRegistered(new PropertyRegisteredEventArgs(property));
            }

            // Ownership is handled after the event has been raised.
            switch (ownership)
            {
                case PropertyOwnership.ViewModelOwnsProperty:
                    // Owned properties that do not implement IDisposable are accepted but not
                    // tracked.
                    var disposable = property as IDisposable;
                    if (disposable != null)
                    {
                        _OwnedProperties.Add(disposable);
                    }
                    break;
                case PropertyOwnership.ViewModelExposesProperty:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ownership));
            }
        }

        public bool Contains(IProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));

            // Keys use the property's own equality, unlike _OwnedProperties, which compares by
            // reference.
            return _PropertyNames.ContainsKey(property);
        }

        public bool TryGetPropertyName(IProperty property, out string name)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            // Fails both for unknown properties and for properties registered without a name.
            return _PropertyNames.TryGetValue(property, out name) && !string.IsNullOrWhiteSpace(name);
        }

        public bool TryGetPropertyByName(string name, out IProperty property)
        {
            if(name == null) throw new ArgumentNullException(nameof(name));

            return _PropertiesByNames.TryGetValue(name, out property);
        }

        public IEnumerable<IProperty> GetProperties()
        {
            // Returns a live view of the keys, including unnamed properties.
            return _PropertyNames.Keys;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing) return;

            // Only owned disposable properties are released; the maps are left as they are.
            foreach (var property in _OwnedProperties)
            {
                property.Dispose();
            }
        }

        private void OnPropertyRegistered(PropertyRegisteredEventArgs e)
        {
            var propertyRegistered = PropertyRegistered;
            if(propertyRegistered != null)
            {
                propertyRegistered(this, e);
            }
        }

        private readonly HashSet<IDisposable> _OwnedProperties = new HashSet<IDisposable>(new ReferenceComparer<IDisposable>());
        private readonly Dictionary<IProperty, string> _PropertyNames = new Dictionary<IProperty, string>();
        private readonly Dictionary<string, IProperty> _PropertiesByNames = new Dictionary<string, IProperty>();
    }
}
