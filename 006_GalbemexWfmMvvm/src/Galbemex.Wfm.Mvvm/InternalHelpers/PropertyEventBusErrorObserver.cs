/*
 * Turns any error reported by the property event bus into a lasting invalid state: after the first
 * error, every later read, changing or changed notification from the bus throws
 * PropertyEventBusInvalidStateException. The flag is never cleared, so the state holds until the
 * observer is disposed.
 */
using System;
using Galbemex.Wfm.Mvvm.Exceptions;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.InternalHelpers
{
    internal sealed class PropertyEventBusErrorObserver : DisposableMvvmBase, IPropertyErrorObserver, IPropertyReadObserver, IPropertyWriteObserver
    {
        private bool _IsInvalid;
        private readonly IDisposable _ErrorSubscription;
        private readonly IDisposable _ReadSubscription;
        private readonly IDisposable _WriteSubscription;

        public PropertyEventBusErrorObserver(IPropertyEventBus propertyEventBus)
        {
            if (propertyEventBus == null) throw new ArgumentNullException(nameof(propertyEventBus));
            
            _ErrorSubscription = propertyEventBus.SubscribeToErrors(this);
            _ReadSubscription = propertyEventBus.SubscribeToReads(this);
            _WriteSubscription = propertyEventBus.SubscribeToWrites(this);
        }

        public void OnError(IProperty property, Exception exception)
        {
            // The exception itself is not kept; only the fact that one occurred.
            _IsInvalid = true;
        }

        public void OnRead(IProperty property)
        {
            AssertIsValid();
        }

        private void AssertIsValid()
        {
            // The error notification itself does not throw; only the events that follow it do.
            if (_IsInvalid)
            {
                throw new PropertyEventBusInvalidStateException();
            }
        }

        public void OnChanging(IProperty property)
        {
            AssertIsValid();
        }

        public void OnChanged(IProperty property)
        {
            AssertIsValid();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing) return;

            // Subscriptions are released in the reverse order of their creation.
            _WriteSubscription.Dispose();
            _ReadSubscription.Dispose();
            _ErrorSubscription.Dispose();
        }
    }
}
