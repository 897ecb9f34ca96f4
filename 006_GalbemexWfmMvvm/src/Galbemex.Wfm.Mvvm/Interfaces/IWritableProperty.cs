/*
 * Untyped property contract offering only a write-only object Value setter.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IWritableProperty : IProperty {
        object Value { set; }
    }
}
