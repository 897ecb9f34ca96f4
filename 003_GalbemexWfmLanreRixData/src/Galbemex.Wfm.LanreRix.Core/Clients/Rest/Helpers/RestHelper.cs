/*
 * Helpers that turn objects and text into URL-ready pieces; HttpClientBase uses them to build
 * query strings from a request object.
 */
using System.Globalization;
using System.Reflection;

namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Helpers;

public static class RestHelper
{
    /// <summary>
    /// Turns the public properties of an object into name/value pairs (null values left out), for query strings and headers.
    /// </summary>
    public static Dictionary<string, string> ConvertObjectToDictionary(object? value)
    {
        var dictionary = new Dictionary<string, string>();
        // A null object yields an empty dictionary, so no query string is added.
        if (value is null)
        {
            return dictionary;
        }

        foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexers are skipped because GetValue would need index arguments for them.
            object? propertyValue = property.GetIndexParameters().Length == 0 ? property.GetValue(value) : null;
            if (propertyValue is not null)
            {
                // Keys are the C# property names; attributes such as JsonProperty are not
                // consulted. Properties whose value is null are left out.
                dictionary[property.Name] = ConvertValueToString(propertyValue);
            }
        }

        return dictionary;
    }

    public static string UrlEncode(string value)
    {
        // A null value is escaped as an empty string.
        return Uri.EscapeDataString(value ?? string.Empty);
    }

    private static string ConvertValueToString(object value)
    {
        // bool gives "true" or "false" rather than "True"; a DateTime gives seconds precision with
        // no zone; numbers use the invariant culture, so 1.5 stays "1.5" in any locale; enums give
        // their names.
        return value switch
        {
            bool flag => flag ? "true" : "false",
            DateTime dateTime => dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
            IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString() ?? string.Empty
        };
    }
}
