// Stand-in for the app's web API server (not to be had here): the versioned resources, api/{v}/{resource}/...,
// as the app's data services call them (analysis/rest_api.md). A version is served where the seed's about lists
// it. Reads filter the store by their query; writes change it, and the calendar shows the self-service requests
// as events.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend;

public static class ApiRoutes
{
    private static readonly Dictionary<string, int> _KindFlags = new()
    {
        ["calendar#event#shift"] = 1, ["calendar#event#subshift"] = 2, ["calendar#event#availableshift"] = 4,
        ["calendar#event#absence"] = 8, ["calendar#event#task"] = 16, ["calendar#event#callout"] = 32,
        ["calendar#event#holiday"] = 128, ["calendar#event#calloutrequest"] = 256,
        ["calendar#event#absencerequest"] = 512, ["calendar#event#extrarequest"] = 1024
    };

    public static void Map(WebApplication app, Store store)
    {
        RouteGroupBuilder Resource(string name) =>
            app.MapGroup("api/{v}/" + name).AddEndpointFilter(async (context, next) =>
            {
                var match = Regex.Match((string?)context.HttpContext.GetRouteValue("v") ?? "", @"^v(\d+)(\.\d+)?$");
                var version = match.Success ? match.Groups[1].Value + (match.Groups[2].Success ? match.Groups[2].Value : ".0") : "";
                if (!store.Serves(name, version))
                {
                    return BackendServer.Error(404, "resource_version_not_found");
                }

                await store.Gate.WaitAsync();
                try
                {
                    return await next(context) switch
                    {
                        null => BackendServer.Error(404, "not_found"),
                        JsonNode json => Json.Result(json),
                        var result => result
                    };
                }
                catch (BadHttpRequestException exception)
                {
                    return BackendServer.Error(exception.StatusCode, exception.Message);
                }
                catch (System.Text.Json.JsonException)
                {
                    return BackendServer.Error(400, "invalid_json");
                }
                finally
                {
                    store.Gate.Release();
                }
            });

        JsonArray All(string list) => store.Items(list).ToJsonArray();
        JsonArray ForDepartment(string list, HttpRequest request) => store.Items(list).Match(request, "departmentCode", "departmentCodes").ToJsonArray();
        JsonNode? One(string list, string path, string key) => Json.Clone(store.Find(list, path, key));

        // A self-service request: read, created, changed and deleted by its key; build makes the stored request from a body.
        void MapSelfServices(RouteGroupBuilder group, string list, string keyPath, Func<Store, JsonNode?, JsonObject?, JsonObject> build, Func<object> deleted)
        {
            group.MapGet("/selfservices/{key}", (string key) => One(list, keyPath, key));
            group.MapPost("/selfservices", async (HttpRequest request) => Json.Clone(store.Add(list, build(store, await Json.ReadBody(request), null))));
            group.MapPut("/selfservices/{key}", async (string key, HttpRequest request) =>
                store.Find(list, keyPath, key) is { } old ? Json.Clone(store.Replace(list, old, build(store, await Json.ReadBody(request), old))) : null);
            group.MapDelete("/selfservices/{key}", object? (string key) => store.Remove(list, keyPath, key) ? deleted() : null);
        }

        var about = Resource("about");
        about.MapGet("/", () => Json.Clone(store["about"]));
        about.MapGet("/{resourceName}", (string resourceName) =>
            Json.At(store["about"], "apiResourceVersions." + resourceName) is JsonArray versions
                ? new JsonObject
                {
                    ["resourceName"] = resourceName,
                    ["resourceVersions"] = versions.Select(v => (JsonNode)new JsonObject { ["versionString"] = Json.Clone(v) }).ToJsonArray()
                }
                : null);

        var config = Resource("config");
        config.MapGet("/features", () => Json.Clone(store["features"]));
        config.MapGet("/defaultvalues", () => Json.Clone(store["defaultValues"]));
        config.MapGet("/accessibledepartments", () => All("departments"));

        var absences = Resource("absences");
        absences.MapGet("/absenceCodes", (HttpRequest request) => ForDepartment("absenceCodes", request));
        absences.MapGet("/departments", () => All("departments"));
        absences.MapGet("/children", () => All("children"));
        MapSelfServices(absences, "absenceRequests", "selfServiceKey", SelfServices.AbsenceRequest, () => JsonValue.Create(true));

        var availability = Resource("availability");
        availability.MapGet("/", (HttpRequest request) => store.Items("availability").Window(request, "startDate", "endDate", "Date").ToJsonArray());
        availability.MapPost("/", async (HttpRequest request) =>
        {
            var registrations = await Json.ReadBody(request) as JsonArray ?? throw new BadHttpRequestException("invalid_registrations", 422);
            foreach (var registration in registrations.OfType<JsonObject>())
            {
                SelfServices.RegisterAvailability(store, registration);
            }

            return registrations;
        });

        var availableShifts = Resource("availableshifts");
        availableShifts.MapGet("/", (HttpRequest request) =>
            store.Items("availableShifts").Window(request, "startDate", "endDate", "Start", "End").Limit(request, "limit").ToJsonArray());
        availableShifts.MapGet("/{key}/yesplease", (string key) => One("availableShifts", "ShiftKey", key));
        availableShifts.MapPost("/{key}/yesplease", async (string key, HttpRequest request) =>
        {
            var comment = request.Query["comment"].FirstOrDefault() ?? Json.Str(await Json.ReadBody(request), "YesPleaseComment");
            return SelfServices.YesPlease(store, key, true, comment) is { } shift ? new JsonArray(Json.Clone(shift)) : null;
        });
        availableShifts.MapDelete("/{key}/yesplease", (string key) => Json.Clone(SelfServices.YesPlease(store, key, false, null)));

        Resource("banks").MapGet("/", () => All("banks"));

        var calendar = Resource("calendar");
        calendar.MapGet("/events", (HttpRequest request) =>
        {
            var types = int.TryParse(request.Query["types"], out var flags) && flags != 0 ? flags : ~0;
            return SelfServices.CalendarEvents(store)
                .Where(e => (_KindFlags.GetValueOrDefault(Json.Str(e, "kind") ?? "", 0) & types) != 0)
                .Window(request, "start", "end", "start", "end").ToJsonArray();
        });
        calendar.MapGet("/events/{key}/{kind}", (string key, string kind) =>
            Json.Clone(SelfServices.CalendarEvents(store).FirstOrDefault(e =>
                Json.Str(e, "key") == key && Json.Str(e, "kind") == Uri.UnescapeDataString(kind))));

        var callouts = Resource("callouts");
        MapSelfServices(callouts, "callouts", "key", SelfServices.Callout, () => Results.Text("true"));
        callouts.MapGet("/reasoncodes", (HttpRequest request) => ForDepartment("reasonCodes", request));
        callouts.MapGet("/shiftcategories", (HttpRequest request) => ForDepartment("shiftCategories", request));
        callouts.MapGet("/defaultValues", () => Json.Clone(store["calloutDefaultValues"]));

        Resource("colleagues").MapGet("/", () => All("colleagues"));

        var extra = Resource("extra");
        extra.MapGet("/departments", () => All("departments"));
        extra.MapGet("/overtimecodes", (HttpRequest request) => ForDepartment("extraOvertimeCodes", request));
        extra.MapGet("/shiftcategories", (HttpRequest request) => ForDepartment("extraShiftCategories", request));
        extra.MapGet("/shiftcodes", (HttpRequest request) => ForDepartment("extraShiftCodes", request));
        extra.MapGet("/projects", (HttpRequest request) => ForDepartment("extraProjects", request));
        MapSelfServices(extra, "extraRequests", "Key", SelfServices.ExtraRequest, () => JsonValue.Create(true));

        var flexitime = Resource("flexitime");
        flexitime.MapGet("/balance", () => Json.Clone(Json.At(store["flexitime"], "balance")));
        flexitime.MapGet("/clock/status", () => Json.Clone(Json.At(store["flexitime"], "clockStatus")));
        flexitime.MapPost("/clock", async (HttpRequest request) => Results.Text(SelfServices.Clock(store, await Json.ReadBody(request))));
        flexitime.MapGet("/clock/report", (HttpRequest request) => Json.Clone(Json.At(store.Find("flexStamps", "key", request.Query["stampId"]), "report")));
        flexitime.MapGet("/history", (HttpRequest request) =>
        {
            var pageSize = int.TryParse(request.Query["pageSize"], out var size) && size > 0 ? size : int.MaxValue;
            var page = int.TryParse(request.Query["page"], out var number) ? Math.Max(number - 1, 0) : 0;
            return store.Items("flexHistory").Window(request, "from", "to", "ClockedIn", "ClockedOut")
                .OrderByDescending(p => Json.Date(p, "ClockedIn")).Skip(page * Math.Min(pageSize, 100000)).Take(pageSize).ToJsonArray();
        });

        var requests = Resource("requests");
        requests.MapGet("/", (HttpRequest request) => store.Items("requests").Window(request, "from", "to", "FromDate", "ToDate").ToJsonArray());
        requests.MapGet("/messagelog/{key}", (string key) => One("requestMessageLogs", "RequestKey", key));
        requests.MapPost("/markasread", async (HttpRequest request) =>
        {
            foreach (var key in (await Json.ReadBody(request) as JsonArray ?? []).Select(k => Json.Str(k, "")))
            {
                if (store.Find("requests", "Key", key) is { } item)
                {
                    Json.Set(item, "IsUnread", false);
                }
            }

            return Results.Text("true");
        });

        var timesheets = Resource("timesheets");
        timesheets.MapGet("/", (HttpRequest request) => store.Items("timesheets")
            .Where(t => !Json.Same(request.Query["includeExported"], "false") || !SelfServices.IsExported(t)).ToJsonArray());
        timesheets.MapGet("/{key}", (string key) => One("timesheets", "Key", key));
        timesheets.MapPost("/{key}/sign", (string key) => Json.Clone(SelfServices.Sign(store, key, true)));
        timesheets.MapPost("/{key}/unsign", (string key) => Json.Clone(SelfServices.Sign(store, key, false)));

        var workSchedule = Resource("workschedule");
        workSchedule.MapGet("/workingShifts", (HttpRequest request) => store.Items("workingShifts")
            .Window(request, "fromDate", "toDate", "DisplayDate").Match(request, "departmentCodes", "Department.Code").ToJsonArray());
        workSchedule.MapGet("/offDutyEmployees", (HttpRequest request) => store.Items("offDutyEmployees")
            .Window(request, "fromDate", "toDate", "displayDate").Match(request, "departmentCodes", "department.code").ToJsonArray());
    }
}
