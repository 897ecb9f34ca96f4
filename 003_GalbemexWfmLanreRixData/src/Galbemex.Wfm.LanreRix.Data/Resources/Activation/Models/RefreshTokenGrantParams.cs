/*
 * Immutable fields for trading a refresh token for new tokens. Newtonsoft.Json writes them as
 * grant_type, refresh_token and client_id; note the constructor takes grantType first, unlike
 * AccessGrantParams.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;

public sealed class RefreshTokenGrantParams
{
    public RefreshTokenGrantParams(string grantType, string refreshToken, string clientId)
    {
        GrantType = grantType;
        RefreshToken = refreshToken;
        ClientId = clientId;
    }

    [JsonProperty("grant_type")]
    public string GrantType { get; }
    [JsonProperty("refresh_token")]
    public string RefreshToken { get; }
    [JsonProperty("client_id")]
    public string ClientId { get; }
}
