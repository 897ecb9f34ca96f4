// Stand-in for the app's web API server (not to be had here): the server's data, in memory, seeded from a
// JSON file. Each top-level entry is a collection (array) or a document; the seed's dates are moved by whole
// weeks so that the seed's "seedToday" falls in the current week and its events stay near the present.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend;

public sealed class Store
{
    private static readonly Regex _DateText = new(@"^\d{4}-\d{2}-\d{2}(T\d{2}:\d{2}(:\d{2})?)?$");
    private readonly JsonObject _Root;
    private int _NextKey = 90000;

    public Store(string seedPath, DateTime today)
    {
        _Root = JsonNode.Parse(File.ReadAllText(seedPath), Json.Options)!.AsObject();
        var seedToday = Json.ParseDate(Json.Str(_Root, "seedToday")) ?? today;
        var days = (MondayOf(today) - MondayOf(seedToday)).Days;
        if (days != 0)
        {
            Shift(_Root, days);
        }
    }

    /// <summary>One request at a time changes or reads the data.</summary>
    public SemaphoreSlim Gate { get; } = new(1, 1);

    public JsonNode? this[string name] => Json.At(_Root, name);

    public IEnumerable<JsonObject> Items(string list) => List(list).OfType<JsonObject>();

    public JsonObject? Find(string list, string path, string? key) =>
        key is null ? null : Items(list).FirstOrDefault(i => Json.Same(Json.Str(i, path), key));

    public JsonObject Add(string list, JsonObject item)
    {
        List(list).Add(item);
        return item;
    }

    /// <summary>Puts <paramref name="item"/> in the place of <paramref name="old"/>.</summary>
    public JsonObject Replace(string list, JsonObject old, JsonObject item)
    {
        var items = List(list);
        items[items.IndexOf(old)] = item;
        return item;
    }

    public bool Remove(string list, string path, string key) =>
        Find(list, path, key) is { } item && Remove(list, item);

    public bool Remove(string list, JsonObject item) => List(list).Remove(item);

    public string NewKey() => Interlocked.Increment(ref _NextKey).ToString(CultureInfo.InvariantCulture);

    /// <summary>Whether the seed's about lists <paramref name="version"/> ("X.Y") of the resource; about and config
    /// always answer 1.0, which the app probes first.</summary>
    public bool Serves(string resource, string version) =>
        (version == "1.0" && resource is "about" or "config")
        || Json.At(this["about"], "apiResourceVersions." + resource) is JsonArray versions && versions.Any(v => Json.Str(v, "") == version);

    private JsonArray List(string name)
    {
        if (this[name] is JsonArray list)
        {
            return list;
        }

        var created = new JsonArray(Json.Options);
        _Root[name] = created;
        return created;
    }

    private static DateTime MondayOf(DateTime date) => date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

    private static void Shift(JsonNode? node, int days)
    {
        if (node is JsonObject obj)
        {
            foreach (var name in obj.Select(p => p.Key).ToList())
            {
                if (Shifted(obj[name], days) is { } text) obj[name] = text; else Shift(obj[name], days);
            }
        }
        else if (node is JsonArray array)
        {
            for (var i = 0; i < array.Count; i++)
            {
                if (Shifted(array[i], days) is { } text) array[i] = text; else Shift(array[i], days);
            }
        }
    }

    private static string? Shifted(JsonNode? node, int days)
    {
        var text = node is JsonValue ? Json.Str(node, "") : null;
        if (text is null || !_DateText.IsMatch(text))
        {
            return null;
        }

        var date = DateTime.Parse(text, CultureInfo.InvariantCulture).AddDays(days);
        return text.Length == 10 ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Json.DateText(date);
    }
}
