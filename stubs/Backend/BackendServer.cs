// Stand-in for the app's web API server (Galbemex's WFM web API), which can't be had here: a small working
// replacement serving the routes the data services call (analysis/rest_api.md), on a loopback address only.
// Data lives in memory, seeded from a JSON file; sign-in is a plain OAuth device-code stand-in (OAuth.cs).
using System.Text.Json.Nodes;

namespace Backend;

public static class BackendServer
{
    /// <summary>Starts the server on <paramref name="url"/> (port 0 picks a free port); the app's Urls hold the bound address.</summary>
    public static WebApplication Start(string seedPath, string url = "http://127.0.0.1:0")
    {
        if (!new Uri(url).IsLoopback)
        {
            throw new ArgumentException("The stub server listens on a loopback address only.", nameof(url));
        }

        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var store = new Store(seedPath, DateTime.Today);
        var oauth = new OAuth();

        app.Use(async (context, next) =>
        {
            if (!oauth.IsAllowed(context.Request))
            {
                await Error(401, "invalid_token").ExecuteAsync(context);
                return;
            }

            await next(context);
        });

        oauth.Map(app);
        app.MapGet("api/v1/ping", () => Results.Json(true));
        app.MapGet("api/v1/clientaccess/{clientId}/{clientVersion}", (string clientId, string clientVersion) =>
            Results.Json(Version.TryParse(clientVersion, out var version)
                && Version.TryParse(Json.Str(store["minimumAppVersion"], "") ?? "0.0", out var minimum)
                && version >= minimum));
        ApiRoutes.Map(app, store);

        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    /// <summary>The base address the started server listens on, ending with '/'.</summary>
    public static string BaseAddress(this WebApplication app) => app.Urls.First().TrimEnd('/') + "/";

    /// <summary>An error the way the app reads it: <c>{"error":{"code":...}}</c>.</summary>
    internal static IResult Error(int status, string code) => Json.Result(new JsonObject { ["error"] = new JsonObject { ["code"] = code } }, status);
}
