/*
 * Subscribes an IPropertyWriteObserver and returns an IDisposable for the subscription.
 */
using System;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyWriteObservable {
        IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber);
    }
}
