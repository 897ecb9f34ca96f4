// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
namespace DiffLib
{
    public readonly struct Option<T>
    {
        public Option(T value)
        {
            Value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public T Value { get; }
    }
}
