/*
 * Lets an observer subscribe to pending notifications for a chosen set of properties only.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
    public interface ISpecificPropertyPendingObservable
    {
        IDisposable SubscribeToPending(IPropertyPendingObserver subscriber, IEnumerable<Interfaces.IProperty> properties);
    }
}
