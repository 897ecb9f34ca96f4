using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Common.Models;

/// <summary>
/// The tokens the web API grants for a device code or a refresh token.
/// </summary>
public sealed class DeviceCodeToken
{
    [JsonProperty("access_token")]
    public string AccessToken { get; set; }

    [JsonProperty("refresh_token")]
    public string RefreshToken { get; set; }
}
