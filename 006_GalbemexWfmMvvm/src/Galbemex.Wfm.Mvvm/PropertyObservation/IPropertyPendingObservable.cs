/*
 * Subscribes an IPropertyPendingObserver and returns an IDisposable for the subscription.
 */
using System;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyPendingObservable {
        IDisposable SubscribeToPending(IPropertyPendingObserver subscriber);
    }
}
