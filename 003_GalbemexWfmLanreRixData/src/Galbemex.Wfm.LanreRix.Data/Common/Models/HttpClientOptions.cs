/*
 * Settings for one request: extra headers, a request object, routing and client identifiers,
 * tokens and an account identifier. HeaderLookup starts empty and can only be filled, not
 * replaced.
 */
using Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

namespace Galbemex.Wfm.LanreRix.Data.Common.Models;

public sealed class HttpClientOptions : IHttpClientOptions
{
    public Dictionary<string, string> HeaderLookup { get; } = new();

    public object? RequestObject { get; set; }

    public string? RoutingId { get; set; }

    public string? ClientId { get; set; }

    public string? AccessToken { get; set; }

    public string? RefreshToken { get; set; }

    public string? AccountGuid { get; set; }
}
