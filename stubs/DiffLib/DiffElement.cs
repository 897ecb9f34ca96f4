// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
namespace DiffLib
{
    public readonly struct DiffElement<T>
    {
        public DiffElement(Option<T> elementFromCollection1, Option<T> elementFromCollection2, DiffOperation operation)
        {
            ElementFromCollection1 = elementFromCollection1;
            ElementFromCollection2 = elementFromCollection2;
            Operation = operation;
        }

        public Option<T> ElementFromCollection1 { get; }

        public Option<T> ElementFromCollection2 { get; }

        public DiffOperation Operation { get; }
    }
}
