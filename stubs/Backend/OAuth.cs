// Stand-in for the web API's sign-in (OAuth 2 device-code flow), which can't be had here: a device code is
// granted at once, tokens are opaque random strings signed by the server (so they stay valid when it starts again,
// as a real server's do), and refresh tokens are not rotated (the app never saves a new one). Every other /api call
// needs a bearer token the server signed, else 401.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Backend;

public sealed class OAuth
{
    private static readonly string[] _AnonymousPaths = ["/api/v1/oauth2/", "/api/v1/clientaccess/", "/api/v1/ping"];
    private static readonly byte[] _SigningKey = Encoding.UTF8.GetBytes("LanreRix stub server tokens");
    private readonly ConcurrentDictionary<string, bool> _DeviceCodes = new();

    public bool IsAllowed(HttpRequest request)
    {
        var path = request.Path.Value ?? string.Empty;
        if (!path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase)
            || _AnonymousPaths.Any(p => path.StartsWith(p, StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        var header = request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && IsSigned(header[7..].Trim(), "access");
    }

    public void Map(WebApplication app)
    {
        app.MapPost("api/v1/oauth2/device/code", async (HttpRequest request) =>
        {
            var fields = await ReadFields(request);
            if (string.IsNullOrEmpty(fields.GetValueOrDefault("client_id")))
            {
                return BackendServer.Error(400, "invalid_client");
            }

            var deviceCode = NewToken();
            _DeviceCodes[deviceCode] = true;
            return Json.Result(new JsonObject
            {
                ["device_code"] = deviceCode,
                ["user_code"] = deviceCode[..8].ToUpperInvariant(),
                ["verification_url"] = $"{request.Scheme}://{request.Host}/activate",
                ["expires_in"] = 600,
                ["interval"] = 1
            });
        });

        app.MapPost("api/v1/oauth2/token", async (HttpRequest request) =>
        {
            var fields = await ReadFields(request);
            if (fields.GetValueOrDefault("grant_type") == "refresh_token")
            {
                var refreshToken = fields.GetValueOrDefault("refresh_token") ?? string.Empty;
                return IsSigned(refreshToken, "refresh") ? Tokens(refreshToken) : BackendServer.Error(400, "invalid_token");
            }

            var deviceCode = fields.GetValueOrDefault("device_code");
            if (deviceCode is null)
            {
                return BackendServer.Error(400, "unsupported_grant_type");
            }

            if (!_DeviceCodes.TryRemove(deviceCode, out _))
            {
                return BackendServer.Error(400, "invalid_grant");
            }

            return Tokens(NewToken("refresh"));
        });
    }

    private IResult Tokens(string refreshToken)
    {
        return Json.Result(new JsonObject
        {
            ["access_token"] = NewToken("access"),
            ["refresh_token"] = refreshToken,
            ["token_type"] = "Bearer",
            ["expires_in"] = 3600
        });
    }

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

    /// <summary>A new token of the kind (access, refresh), with the server's signature.</summary>
    private static string NewToken(string kind)
    {
        var token = NewToken();
        return $"{token}.{Signature(kind, token)}";
    }

    private static bool IsSigned(string token, string kind) => token.Split('.') is [var value, var signature] && signature == Signature(kind, value);

    private static string Signature(string kind, string token)
        => Convert.ToHexString(HMACSHA256.HashData(_SigningKey, Encoding.UTF8.GetBytes($"{kind}:{token}"))).ToLowerInvariant();

    /// <summary>The request's fields, sent as a form or as a JSON object.</summary>
    private static async Task<Dictionary<string, string?>> ReadFields(HttpRequest request)
    {
        if (request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            return form.ToDictionary(p => p.Key, p => (string?)p.Value.ToString(), StringComparer.OrdinalIgnoreCase);
        }

        var body = await Json.ReadBody(request) as JsonObject;
        return (body ?? []).ToDictionary(p => p.Key, p => Json.Str(p.Value, ""), StringComparer.OrdinalIgnoreCase);
    }
}
