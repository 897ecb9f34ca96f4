namespace Galbemex.Wfm.Mvvm.Interfaces.Implementation {
    public interface IDelayedProperty {
        // Tell property that external calculation is completed,
        // although it may still be getting values. Intended for
        // reset calculations.
        void CompleteNow();
    }
}
