namespace Galbemex.Wfm.LanreRix.Core.ExtensionMethods;

public static class ObjectExtensions
{
    /// <summary>
    /// Returns the value, or throws when it is null.
    /// </summary>
    public static T NotNull<T>(this T? value)
    {
        if (value is null)
        {
            throw new InvalidOperationException($"A value of type {typeof(T).Name} was null.");
        }

        return value;
    }

    /// <summary>
    /// Returns the text, or <see cref="string.Empty"/> when it is null.
    /// </summary>
    public static string NotNull(this string? value)
    {
        return value ?? string.Empty;
    }
}
