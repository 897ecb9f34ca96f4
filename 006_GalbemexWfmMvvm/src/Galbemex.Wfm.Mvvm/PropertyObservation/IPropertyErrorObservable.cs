/*
 * Subscribes an IPropertyErrorObserver and returns an IDisposable for that subscription.
 */
using System;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyErrorObservable {
        IDisposable SubscribeToErrors(IPropertyErrorObserver subscriber);
    }
}
