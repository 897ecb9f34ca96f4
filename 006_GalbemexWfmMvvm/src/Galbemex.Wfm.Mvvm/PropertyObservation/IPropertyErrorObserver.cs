/*
 * Callback that receives a property together with the exception reported for it.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyErrorObserver {
        void OnError(IProperty property, Exception exception);
    }
}
