/*
 * Subscribes a write observer to the listed properties only and returns an IDisposable handle for
 * that subscription.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
    public interface ISpecificPropertyWriteObservable
    {
        System.IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber, IEnumerable<IProperty> properties);
    }
}
