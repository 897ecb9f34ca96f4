/*
 * Single-property shortcuts that wrap the property in a one-element array and call the
 * collection-based subscription methods of the observable interfaces.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
    public static class SpecificPropertySubscriptionExtensions
    {
        public static IDisposable SubscribeToWrites(this ISpecificPropertyWriteObservable specificPropertyWriteObservable, IPropertyWriteObserver subscriber, IProperty property)
        {
            if(specificPropertyWriteObservable == null) throw new ArgumentNullException(nameof(specificPropertyWriteObservable));

            // The property is not checked here, so a null one arrives as a one-element array
            // holding null; on a SpecificPropertyEventBus variable the class's own single-property
            // method is chosen instead of this extension.
            return specificPropertyWriteObservable.SubscribeToWrites(subscriber, new[] { property });
        }

        public static IDisposable SubscribeToPending(this ISpecificPropertyPendingObservable specificPropertyPendingObservable, IPropertyPendingObserver subscriber, IProperty property)
        {
            if(specificPropertyPendingObservable == null) throw new ArgumentNullException(nameof(specificPropertyPendingObservable));

            return specificPropertyPendingObservable.SubscribeToPending(subscriber, new[] { property });
        }
    }
}
