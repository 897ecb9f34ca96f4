/*
 * Defines three action states, pending, success and failed, which Newtonsoft's StringEnumConverter
 * writes and reads as those lowercase EnumMember strings rather than as the numbers 0 to 2.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models;
using JsonPropertyName = System.Text.Json.Serialization.JsonPropertyNameAttribute;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ActionStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"pending")]
        Pending = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"success")]
        Success = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"failed")]
        Failed = 2,
    }
}
