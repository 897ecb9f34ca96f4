/*
 * Holds the fields of a device code JSON response and maps the snake_case JSON names onto settable
 * properties through Newtonsoft.Json attributes, so the object can be filled by deserialization.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Activation.Models;

public sealed class DeviceCodeInstructions
{
    [JsonProperty("device_code")]
    public string DeviceCode { get; set; }

    [JsonProperty("user_code")]
    public string UserCode { get; set; }

    [JsonProperty("verification_url")]
    public string VerificationUrl { get; set; }

    [JsonProperty("expires_in")]
    public int ExpiresIn { get; set; }

    [JsonProperty("interval")]
    public int Interval { get; set; }
}
