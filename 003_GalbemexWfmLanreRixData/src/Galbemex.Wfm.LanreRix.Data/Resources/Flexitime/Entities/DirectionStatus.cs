/*
 * Defines three clock states, not registered, clocked in and clocked out, which Newtonsoft's
 * StringEnumConverter maps to the snake_case EnumMember strings such as clocked_in instead of the
 * numbers 0 to 2.
 */
using Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models;
using JsonPropertyName = System.Text.Json.Serialization.JsonPropertyNameAttribute;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Entities
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum DirectionStatus
    {
        [System.Runtime.Serialization.EnumMember(Value = @"not_registered")]
        NotRegistered = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"clocked_in")]
        ClockedIn = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"clocked_out")]
        ClockedOut = 2,
    }
}
