using System.Text;

namespace Galbemex.Wfm.LanreRix.Logic.ExtensionMethods;

public static class StringExtensionMethods
{
    /// <summary>
    /// Removes the preamble of a string. This is useful when reading a csv file.
    /// </summary>
    /// <param name="s">The string where the preamble should be removed.</param>
    /// <param name="encoding">The encoding of the string.</param>
    /// <returns>A string with the preamble removed.</returns>
    public static string RemovePreamble(this string s, Encoding encoding)
    {
        var preamble = encoding.GetString(encoding.GetPreamble());

        if (!string.IsNullOrEmpty(preamble))
            return s.TrimStart(preamble.ToCharArray());

        return s;
    }
}
