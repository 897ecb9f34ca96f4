// Stand-in for the app's web API server (not to be had here): what the server's writes do. Self-service
// requests (absence, callout, extra) are built from the app's request bodies with the store's codes and
// departments, start "unprocessed", and show in the calendar as request events; yes-please, availability,
// clock in/out and timesheet signing change the stored items.
using System.Text.Json.Nodes;

namespace Backend;

public static class SelfServices
{
    private const string Unprocessed = "unprocessed";

    public static JsonObject AbsenceRequest(Store store, JsonNode? body, JsonObject? old)
    {
        var code = store.Find("absenceCodes", "code", Json.Str(body, "absenceCode")) ?? throw Invalid("invalid_absence_code");
        var department = store.Find("departments", "code", Json.Str(body, "departmentCode")) ?? throw Invalid("invalid_department");
        var from = Json.Date(body, "from") ?? throw Invalid("invalid_period");
        var to = Json.Date(body, "to") ?? throw Invalid("invalid_period");
        return new JsonObject(Json.Options)
        {
            ["selfServiceKey"] = Json.Str(old, "selfServiceKey") ?? store.NewKey(),
            ["numberOfAbsenceDays"] = Json.Number(body, "numberOfAbsenceDays") ?? (to.Date - from.Date).Days + 1,
            ["from"] = Json.Clone(Json.At(body, "from")),
            ["to"] = Json.Clone(Json.At(body, "to")),
            ["department"] = Json.Clone(department),
            ["absenceCode"] = Json.Clone(code),
            ["status"] = Json.Clone(Json.At(old, "status")) ?? new JsonObject { ["code"] = Unprocessed },
            ["comment"] = Json.Str(body, "comment"),
            ["shiftKey"] = Json.Str(body, "shiftKey"),
            ["childKey"] = Json.Str(body, "childKey"),
            ["absencePropertyValues"] = Json.Clone(Json.At(body, "absenceProperties")) ?? new JsonArray()
        };
    }

    /// <summary>A callout request on an on-call shift.</summary>
    public static JsonObject Callout(Store store, JsonNode? body, JsonObject? old)
    {
        var shiftKey = Json.Str(body, "dayDataKey");
        var shift = store.Find("events", "key", shiftKey) ?? throw Invalid("shift_not_found");
        var department = store.Find("departments", "code", Json.Str(body, "departmentCode") ?? Json.Str(shift, "extendedProperties.departmentCode"))
            ?? throw Invalid("invalid_department");
        var from = Json.Date(body, "fromTime") ?? throw Invalid("invalid_period");
        var to = Json.Date(body, "toTime") ?? throw Invalid("invalid_period");
        var reasonCode = store.Find("reasonCodes", "key", Json.Str(body, "reasonCodeKey"));
        return new JsonObject(Json.Options)
        {
            ["key"] = Json.Str(old, "key") ?? store.NewKey(),
            ["start"] = new JsonObject { ["dateTime"] = Json.DateText(from) },
            ["end"] = new JsonObject { ["dateTime"] = Json.DateText(to) },
            ["comment"] = Json.Str(body, "comment"),
            ["selfServiceShift"] = new JsonObject
            {
                ["key"] = shiftKey,
                ["shiftCode"] = Json.Str(shift, "title"),
                ["isCombinationShift"] = Json.Str(shift, "extendedProperties.isCombinationShift") == "true",
                ["department"] = Json.Clone(department),
                ["activateDate"] = Json.Date(shift, "start")?.ToString("yyyy-MM-dd")
            },
            ["selfServiceDepartment"] = Json.Clone(department),
            ["workHours"] = Math.Round((to - from).TotalHours, 2),
            ["status"] = Json.Clone(Json.At(old, "status")) ?? new JsonObject { ["code"] = Unprocessed },
            ["overtimeCodeKey"] = Json.Str(reasonCode, "key"),
            ["reasonCode"] = Json.Clone(reasonCode),
            ["allowedShiftCategory"] = Json.Clone(store.Find("shiftCategories", "key", Json.Str(body, "shiftCategoryKey")))
        };
    }

    /// <summary>An extra-work request; without times it takes them from its shift code.</summary>
    public static JsonObject ExtraRequest(Store store, JsonNode? body, JsonObject? old)
    {
        var date = (Json.Date(body, "date") ?? throw Invalid("invalid_date")).Date;
        var shiftCode = store.Find("extraShiftCodes", "Key", Json.Str(body, "shiftCodeKey"));
        var from = Json.Date(body, "fromTime") ?? date + Json.Date(shiftCode, "FromTime")?.TimeOfDay ?? throw Invalid("missing_time");
        var to = Json.Date(body, "toTime") ?? date + Json.Date(shiftCode, "ToTime")?.TimeOfDay ?? throw Invalid("missing_time");
        var pauseFrom = Json.Date(body, "pauseFromTime");
        var pauseHours = Json.Number(body, "pauseHours") ?? Json.Number(shiftCode, "PauseHours");
        return new JsonObject(Json.Options)
        {
            ["Key"] = Json.Str(old, "Key") ?? store.NewKey(),
            ["ShiftCodeKey"] = Json.Str(body, "shiftCodeKey"),
            ["OvertimeCodeKey"] = Json.Str(body, "overtimeCodeKey"),
            ["ShiftCategoryKey"] = Json.Str(body, "shiftCategoryKey"),
            ["ProjectKey"] = Json.Str(body, "projectKey"),
            ["DepartmentCode"] = Json.Str(body, "departmentCode"),
            ["Date"] = Json.DateText(date),
            ["FromTime"] = Json.DateText(from),
            ["ToTime"] = Json.DateText(to > from ? to : to.AddDays(1)),
            ["Comment"] = Json.Str(body, "comment"),
            ["PauseFromTime"] = pauseFrom is null ? null : Json.DateText(pauseFrom.Value),
            ["PauseToTime"] = pauseFrom is null || pauseHours is null ? null : Json.DateText(pauseFrom.Value.AddHours(pauseHours.Value)),
            ["CompandingHours"] = Json.Number(body, "compandingHours") ?? 0,
            ["Status"] = Json.Str(old, "Status") ?? Unprocessed
        };
    }

    /// <summary>The stored events with the self-service requests as request events.</summary>
    public static IEnumerable<JsonObject> CalendarEvents(Store store) => store.Items("events")
        .Concat(store.Items("absenceRequests").Select(r =>
        {
            var properties = RequestProperties(Json.At(r, "status"), Json.Str(r, "comment"));
            properties["absenceCode"] = Json.Str(r, "absenceCode.code");
            properties["absenceCodeName"] = Json.Str(r, "absenceCode.name");
            properties["absenceGroup"] = Json.Str(r, "absenceCode.absenceGroup.name");
            properties["absenceGroupType"] = Json.Str(r, "absenceCode.absenceGroup.type");
            return Event(r, "selfServiceKey", "absencerequest", Json.Str(r, "absenceCode.name"), "department.name", "from", "to", Json.Str(r, "shiftKey"), properties);
        }))
        .Concat(store.Items("callouts").Select(r =>
        {
            var properties = RequestProperties(Json.At(r, "status"), Json.Str(r, "comment"));
            properties["selfServiceParentShiftKey"] = Json.Str(r, "selfServiceShift.key");
            properties["overtimeCodeKey"] = Json.Str(r, "overtimeCodeKey");
            properties["shiftCategoryKey"] = Json.Str(r, "allowedShiftCategory.key");
            properties["workingHours"] = Json.Number(r, "workHours");
            return Event(r, "key", "calloutrequest", Json.Str(r, "reasonCode.name") ?? "Callout", "selfServiceDepartment.name", "start", "end",
                Json.Str(r, "selfServiceShift.key"), properties);
        }))
        .Concat(store.Items("extraRequests").Select(r =>
        {
            var properties = RequestProperties(new JsonObject { ["code"] = Json.Str(r, "Status") }, Json.Str(r, "Comment"));
            var item = Event(r, "Key", "extrarequest", Json.Str(store.Find("extraOvertimeCodes", "Key", Json.Str(r, "OvertimeCodeKey")), "Name") ?? "Extra",
                "", "FromTime", "ToTime", null, properties);
            item["location"] = Json.Str(store.Find("departments", "code", Json.Str(r, "DepartmentCode")), "name");
            item["start"] = new JsonObject { ["dateTime"] = Json.Str(r, "FromTime") };
            item["end"] = new JsonObject { ["dateTime"] = Json.Str(r, "ToTime") };
            return item;
        }));

    public static void RegisterAvailability(Store store, JsonObject registration)
    {
        var date = (Json.Date(registration, "Date") ?? throw Invalid("invalid_date")).Date;
        var type = Json.Str(registration, "Type");
        if (store.Items("availability").FirstOrDefault(a => Json.Date(a, "Date")?.Date == date && Json.Same(Json.Str(a, "Type"), type)) is { } old)
        {
            store.Remove("availability", old);
        }

        if (!Json.Same(Json.Str(registration, "Status"), "None"))
        {
            store.Add("availability", new JsonObject(Json.Options)
            {
                ["Date"] = Json.DateText(date),
                ["Type"] = type,
                ["Status"] = Json.Str(registration, "Status"),
                ["IsContacted"] = false,
                // The app reads a day's comment from its categories; a registration stands for all of them.
                ["PerCategory"] = string.IsNullOrEmpty(Json.Str(registration, "Comment"))
                    ? new JsonArray()
                    : new JsonArray(new JsonObject { ["Category"] = "", ["Status"] = Json.Str(registration, "Status"), ["Comment"] = Json.Str(registration, "Comment") })
            });
        }
    }

    public static JsonObject? YesPlease(Store store, string shiftKey, bool yes, string? comment)
    {
        var shift = store.Find("availableShifts", "ShiftKey", shiftKey);
        if (shift is not null)
        {
            Json.Set(shift, "YesPlease", yes);
            Json.Set(shift, "YesPleaseComment", yes ? comment ?? string.Empty : null);
        }

        return shift;
    }

    /// <summary>Clocks in or out and returns the stamp id whose report tells the outcome. A clock-out adds a flex
    /// period whose earned hours bring the day's total to its clocked hours less the daily norm.</summary>
    public static string Clock(Store store, JsonNode? body)
    {
        var flexitime = store["flexitime"] as JsonObject ?? throw new BadHttpRequestException("not_found", 404);
        var clockingIn = Json.Str(body, "Direction") is "clock_in" or "ClockIn" or "0";
        var time = Json.Date(body, "ClockingTime") ?? DateTime.Now;
        var report = new JsonObject { ["Status"] = "success" };
        if (clockingIn == (Json.Str(flexitime, "clockStatus.DirectionStatus") == "clocked_in"))
        {
            report["Status"] = "failed";
            report["ErrorCode"] = "duplicate";
        }
        else
        {
            var today = store.Items("flexHistory").Where(p => Json.Date(p, "ClockedIn")?.Date == time.Date).ToList();
            if (!clockingIn && Json.Date(flexitime, "clockStatus.Timestamp") is { } clockedIn)
            {
                var hours = Math.Round((time - clockedIn).TotalHours, 2);
                var earned = today.Sum(p => Json.Number(p, "ClockedHours") ?? 0) + hours - (Json.Number(flexitime, "normHoursPerDay") ?? 7.5)
                    - today.Sum(p => Json.Number(p, "EarnedHours") ?? 0);
                today.Add(store.Add("flexHistory", new JsonObject(Json.Options)
                {
                    ["Key"] = store.NewKey(),
                    ["ClockedIn"] = Json.DateText(clockedIn),
                    ["ClockedOut"] = Json.DateText(time),
                    ["ClockedInStatus"] = "ok",
                    ["ClockedOutStatus"] = "ok",
                    ["ClockedHours"] = hours,
                    ["WorkingHours"] = hours,
                    ["EarnedHours"] = Math.Round(earned, 2)
                }));
                flexitime["balance"] = Math.Round((Json.Number(flexitime, "balance") ?? 0) + earned, 2);
            }

            flexitime["clockStatus"] = new JsonObject { ["DirectionStatus"] = clockingIn ? "clocked_in" : "clocked_out", ["Timestamp"] = Json.DateText(time) };
            report["CalculatedBalance"] = Json.Number(flexitime, "balance");
            report["CalculatedTodayBalance"] = Math.Round(today.Sum(p => Json.Number(p, "EarnedHours") ?? 0), 2);
        }

        var stampId = store.NewKey();
        store.Add("flexStamps", new JsonObject { ["key"] = stampId, ["report"] = report });
        return stampId;
    }

    public static JsonObject? Sign(Store store, string key, bool sign)
    {
        var item = store.Find("timesheets", "Key", key);
        if (item is not null)
        {
            if (Json.Str(item, "AllowSigning") != "true")
            {
                throw new BadHttpRequestException("signing_not_allowed", 409);
            }

            Json.Set(item, "EmployeeSignature", sign ? Json.Str(store["employee"], "signature") : null);
            Json.Set(item, "IsFullySignedByEmployee", sign);
        }

        return item;
    }

    public static bool IsExported(JsonObject item) =>
        Json.At(item, "Details") is JsonArray { Count: > 0 } details && details.All(d => Json.Str(d, "Exported") == "true");

    private static BadHttpRequestException Invalid(string code) => new(code, 422);

    private static JsonObject RequestProperties(JsonNode? status, string? comment) => new()
    {
        ["selfServiceStatus"] = Json.Str(status, "code") ?? Unprocessed,
        ["selfServiceProcessedBy"] = Json.Str(status, "processedBy"),
        ["selfServiceLastProcessed"] = Json.Str(status, "lastProcessed"),
        ["selfServiceProcessorComment"] = Json.Str(status, "processorComment"),
        ["selfServiceComment"] = comment
    };

    private static JsonObject Event(JsonObject request, string keyPath, string kind, string? title, string locationPath,
        string startPath, string endPath, string? parentKey, JsonObject properties) => new(Json.Options)
    {
        ["key"] = Json.Str(request, keyPath),
        ["kind"] = "calendar#event#" + kind,
        ["title"] = title,
        ["location"] = Json.Str(request, locationPath),
        ["start"] = Json.Clone(Json.At(request, startPath)),
        ["end"] = Json.Clone(Json.At(request, endPath)),
        ["extendedProperties"] = properties,
        ["parent"] = parentKey is null ? null : new JsonObject { ["key"] = parentKey, ["kind"] = "calendar#event#shift" }
    };
}
