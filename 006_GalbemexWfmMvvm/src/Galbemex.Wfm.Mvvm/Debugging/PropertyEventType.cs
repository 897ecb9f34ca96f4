namespace Galbemex.Wfm.Mvvm.Debugging {
    public enum PropertyEventType {
        Read, // a property was read
        Changing, // a property value about to be changed
        Changed, // a property value was changed
        Creating, // a property was created
        Disposed, // a property was disposed
        Expose, // a property is exposed with a name
        Pending, // property recalculation is pending
        Completed, // property recalculation is completed
        Error, // property recalculation caused an error
        Recomputing, // property recalculation (start)
        Recomputed, // property recalculation (end)
    }
}
