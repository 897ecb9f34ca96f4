/*
 * Subscribes an IPropertyReadObserver and returns an IDisposable for the subscription.
 */
using System;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyReadObservable {
        IDisposable SubscribeToReads(IPropertyReadObserver subscriber);
    }
}
