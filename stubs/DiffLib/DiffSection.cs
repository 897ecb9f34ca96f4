// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
namespace DiffLib
{
    /// <summary>A run of elements that either match in both collections or differ.</summary>
    public readonly struct DiffSection
    {
        public DiffSection(bool isMatch, int lengthInCollection1, int lengthInCollection2)
        {
            IsMatch = isMatch;
            LengthInCollection1 = lengthInCollection1;
            LengthInCollection2 = lengthInCollection2;
        }

        public bool IsMatch { get; }

        public int LengthInCollection1 { get; }

        public int LengthInCollection2 { get; }
    }
}
