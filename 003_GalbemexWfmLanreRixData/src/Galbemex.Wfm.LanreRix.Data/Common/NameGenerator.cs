/*
 * Returns a random first, middle or last name from a fixed list chosen by the requested name type.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common;

/// <summary>
/// Picks random names for demo data.
/// </summary>
public sealed class NameGenerator
{
    private static readonly string[] _FirstNames = { "Kari", "Ola", "Per", "Anne", "Lars", "Ingrid", "Nils", "Marte" };
    private static readonly string[] _MiddleNames = { "Marie", "Johan", "Elise", "Andre", "Sofie", "Emil" };
    private static readonly string[] _LastNames = { "Olsen", "Hansen", "Johansen", "Larsen", "Berg", "Haugen", "Dahl", "Lie" };

    private readonly Random _Random = new();

    /// <summary>
    /// Any NameType value other than the three handled throws ArgumentOutOfRangeException.
    /// Random.Next(length) yields 0 to length−1, for example 0–7 for the eight first names, so the
    /// index always falls inside the chosen array.
    /// </summary>
    public string GeneratorRandomName(NameType nameType)
    {
        string[] names = nameType switch
        {
            NameType.FirstName => _FirstNames,
            NameType.MiddleName => _MiddleNames,
            NameType.LastName => _LastNames,
            _ => throw new ArgumentOutOfRangeException(nameof(nameType), nameType, null)
        };

        return names[_Random.Next(names.Length)];
    }
}
