/*
 * Holds a client id and scope that are written out under snake_case JSON names.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;

public sealed class StartDeviceCodeParams
{
    /// <summary>
    /// Both values are fixed here because the properties have no setters, and Newtonsoft still
    /// serializes getter-only properties.
    /// </summary>
    public StartDeviceCodeParams(string clientId, string scope)
    {
        ClientId = clientId;
        Scope = scope;
    }

    [JsonProperty("client_id")]
    public string ClientId { get; }
    [JsonProperty("scope")]
    public string Scope { get; }
}
