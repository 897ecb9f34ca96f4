/*
 * Immutable fields for exchanging a device code for tokens. When serialized with Newtonsoft.Json,
 * they appear as client_id, grant_type and device_code.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;

public sealed class AccessGrantParams
{
    public AccessGrantParams(string clientId, string grantType, string deviceCode)
    {
        ClientId = clientId;
        GrantType = grantType;
        DeviceCode = deviceCode;
    }

    [JsonProperty("client_id")]
    public string ClientId { get; }
    [JsonProperty("grant_type")]
    public string GrantType { get; }
    [JsonProperty("device_code")]
    public string DeviceCode { get; }
}
