/*
 * Read-write property of T, whose Value hides both base Value declarations.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IProperty<T> : IReadableProperty<T>, IWritableProperty<T> {
        new T Value { get; set; }
    }
}
