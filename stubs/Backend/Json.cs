// Stand-in for the app's web API server (not to be had here): JSON helpers of the stub server. Names are
// matched case-insensitively, since the app writes some bodies camelCase and others PascalCase.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend;

public static class Json
{
    public static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };
    private static readonly JsonSerializerOptions _WriteOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static IResult Result(JsonNode node, int status = 200) => Results.Text(node.ToJsonString(_WriteOptions), "application/json", statusCode: status);

    /// <summary>The node at a dotted path ("" = the node itself), names matched case-insensitively.</summary>
    public static JsonNode? At(JsonNode? node, string path)
    {
        foreach (var name in path.Split('.', StringSplitOptions.RemoveEmptyEntries))
        {
            node = node is JsonObject obj ? obj.FirstOrDefault(p => Same(p.Key, name)).Value : null;
        }

        return node;
    }

    public static string? Str(JsonNode? node, string path) => At(node, path) switch
    {
        JsonValue value when value.GetValueKind() == JsonValueKind.String => value.GetValue<string>(),
        JsonValue value when value.GetValueKind() != JsonValueKind.Null => value.ToJsonString(),
        _ => null
    };

    public static double? Number(JsonNode? node, string path) =>
        double.TryParse(Str(node, path), NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : null;

    /// <summary>A date at the path: a date text, or an EventDateTime object (<c>dateTime</c>, else <c>date</c>).</summary>
    public static DateTime? Date(JsonNode? node, string path)
    {
        var at = At(node, path);
        return at is JsonObject ? ParseDate(Str(at, "dateTime")) ?? ParseDate(Str(at, "date")) : ParseDate(Str(at, ""));
    }

    public static DateTime? ParseDate(string? text) =>
        DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var date) ? date : null;

    public static string DateText(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);

    public static bool Same(string? a, string? b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>Sets a property, keeping the name's spelling where the object has it already.</summary>
    public static void Set(JsonObject obj, string name, JsonNode? value) =>
        obj[obj.FirstOrDefault(p => Same(p.Key, name)).Key ?? name] = value;

    public static JsonNode? Clone(JsonNode? node) => node?.DeepClone();

    public static JsonArray ToJsonArray(this IEnumerable<JsonNode> items) => new(Options, items.Select(i => i.DeepClone()).ToArray());

    /// <summary>Items whose period [startPath, endPath] meets the query's period; a date-only end counts its whole day.</summary>
    public static IEnumerable<JsonObject> Window(this IEnumerable<JsonObject> items, HttpRequest request, string fromName, string toName,
        string startPath, string? endPath = null)
    {
        var from = ParseDate(request.Query[fromName]);
        var to = ParseDate(request.Query[toName]);
        if (to is { TimeOfDay.Ticks: 0 })
        {
            to = to.Value.AddDays(1);
        }

        return items.Where(item =>
        {
            var start = Date(item, startPath);
            var end = endPath is null ? start : Date(item, endPath) ?? start;
            return start is not null
                && (to is null || start < to)
                && (from is null || end > from || start >= from);
        });
    }

    /// <summary>Items whose value at the path is one of the query's comma-separated values (or shares one, for a list);
    /// items without the value and queries without the parameter keep all.</summary>
    public static IEnumerable<JsonObject> Match(this IEnumerable<JsonObject> items, HttpRequest request, string name, string path)
    {
        var wanted = request.Query[name].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (wanted.Length == 0)
        {
            return items;
        }

        return items.Where(item => At(item, path) switch
        {
            null => true,
            JsonArray list => list.Any(v => wanted.Contains(Str(v, ""), StringComparer.OrdinalIgnoreCase)),
            var value => wanted.Contains(Str(value, ""), StringComparer.OrdinalIgnoreCase)
        });
    }

    public static IEnumerable<JsonObject> Limit(this IEnumerable<JsonObject> items, HttpRequest request, string name) =>
        int.TryParse(request.Query[name], out var count) && count > 0 ? items.Take(count) : items;

    public static async Task<JsonNode?> ReadBody(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Options);
    }
}
