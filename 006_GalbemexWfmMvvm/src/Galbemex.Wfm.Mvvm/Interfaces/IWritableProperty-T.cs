/*
 * Typed write-only Value setter; T is contravariant and hides the object setter.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IWritableProperty<in T> : IWritableProperty {
        new T Value { set; }
    }
}
