/*
 * Ties property traffic to the thread that built this observer: on every read, write and error
 * notification from the bus it checks the current thread against the affinity captured at
 * construction. What a mismatch does is decided by ThreadAffinity.Check.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.InternalHelpers
{
    internal class ThreadSafetyNetObserver : DisposableMvvmBase, IPropertyReadObserver, IPropertyWriteObserver, IPropertyErrorObserver
    {
        private readonly ThreadAffinity _Affinity;
        private readonly IDisposable _ReadSubscription;
        private readonly IDisposable _WriteSubscription;
        private readonly IDisposable _ErrorSubscription;

        public ThreadSafetyNetObserver(IPropertyEventBus propertyEventBus)
        {
            // Captured before subscribing, so the affinity exists before the first notification
            // arrives.
            _Affinity = ThreadAffinity.CurrentThread();
            _ReadSubscription = propertyEventBus.SubscribeToReads(this);
            _WriteSubscription = propertyEventBus.SubscribeToWrites(this);
            _ErrorSubscription = propertyEventBus.SubscribeToErrors(this);
        }

        public void OnRead(IProperty property)
        {
            // Each callback ignores the property and passes null to the check.
            _Affinity.Check(null);
        }

        public void OnChanging(IProperty property)
        {
            _Affinity.Check(null);
        }

        public void OnChanged(IProperty property)
        {
            _Affinity.Check(null);
        }

        public void OnError(IProperty property, Exception exception)
        {
            _Affinity.Check(null);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing) return;
            
            // Released in the reverse order of subscription.
            _ErrorSubscription.Dispose();
            _WriteSubscription.Dispose();
            _ReadSubscription.Dispose();
        }
    }
}
