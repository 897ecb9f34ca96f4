// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
namespace DiffLib
{
    public enum DiffOperation
    {
        Match,
        Insert,
        Delete,
        Replace,
        Modify
    }
}
