/*
 * Central bus contract: it is both an observer and an observable at once, and adds read tracking
 * and monitors, each of which returns an IDisposable.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyEventBus : IPropertyObserver,
        IPropertyObservable, ISpecificPropertyWriteObservable,
        IPropertyPendingObservable, ISpecificPropertyPendingObservable {
        IDisposable TrackReads(IPropertyReadObserver tracker);
        IDisposable AddMonitor(IPropertyObserver monitor);
    }
}
