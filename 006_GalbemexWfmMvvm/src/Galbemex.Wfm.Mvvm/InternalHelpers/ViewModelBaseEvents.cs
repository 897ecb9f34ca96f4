/*
 * Raises INotifyPropertyChanged events for a view model's named properties. Each property
 * registered with a name in ViewModelProperties after this object is built gets its own write
 * subscription on the bus, and a changed notification for it raises PropertyChanged with the view
 * model as sender and the registered name.
 */
using System;
using System.ComponentModel;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.InternalHelpers
{
    internal class ViewModelBaseEvents : DisposableMvvmBase, INotifyPropertyChanged, IPropertyWriteObserver
    {
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The handlers live in a private field so Dispose can drop every subscriber at once.
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        private PropertyChangedEventHandler _PropertyChanged;
        private readonly ViewModelBase _ViewModel;
        private readonly IPropertyEventBus _PropertyEventBus;
        private readonly ViewModelProperties _Properties;
        private readonly DisposablesCollection _Disposables = new DisposablesCollection();

        public ViewModelBaseEvents(ViewModelBase viewModel, IPropertyEventBus propertyEventBus, ViewModelProperties properties)
        {
            if(viewModel == null) throw new ArgumentNullException(nameof(viewModel));
            if(propertyEventBus == null) throw new ArgumentNullException(nameof(propertyEventBus));
            if(properties == null) throw new ArgumentNullException(nameof(properties));
            
            _ViewModel = viewModel;
            _PropertyEventBus = propertyEventBus;
            _Properties = properties;

            // Only registrations made from here on are seen; properties already registered get no
            // subscription.
            _Properties.PropertyRegistered += PropertiesOnPropertyRegistered;
        }

        private void PropertiesOnPropertyRegistered(object sender, PropertyRegisteredEventArgs e)
        {
            var named = e as NamedPropertyRegisteredEventArgs;
            // Unnamed properties raise no event, so they are not subscribed.
            if(named == null)
                return;

            var subscription = _PropertyEventBus.SubscribeToWrites(this, e.Property);
            // Kept so Dispose can end all per-property subscriptions together.
            _Disposables.Register(subscription);
        }
        
        void IPropertyWriteObserver.OnChanging(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));
        }

        void IPropertyWriteObserver.OnChanged(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            if (!_Properties.Contains(property)) return;

            // Copied once so the null check and the call see the same delegate.
            var propertyChanged = _PropertyChanged;
            if (propertyChanged == null) return;

            string propertyName;
            if(!_Properties.TryGetPropertyName(property, out propertyName)) return;

            // Handlers run inside a read-tracking scope with IgnoreReadPropertyObserver.Instance,
            // so property reads they make go to that observer for the duration of the call.
            using (_PropertyEventBus.TrackReads(IgnoreReadPropertyObserver.Instance))
            {
                propertyChanged(_ViewModel, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing) return;

            _PropertyChanged = null;
            _Disposables.Dispose();
        }
    }
}
