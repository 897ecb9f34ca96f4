/*
 * Carries per-request headers, body, routing, client and account ids, plus settable access and
 * refresh tokens.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common.Interfaces;

public interface IHttpClientOptions
{
    Dictionary<string, string> HeaderLookup { get; }
    object? RequestObject { get; }
    string? RoutingId { get; }
    string? ClientId { get; }
    string? AccessToken { get; set; }
    string? RefreshToken { get; set; }
    string? AccountGuid { get; }
}
