/*
 * Paired callbacks around a property's recomputation, one when it starts and one when it ends.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyRecomputingObserver {
        void OnRecomputing(IProperty property);
        void OnRecomputed(IProperty property);
    }
}
