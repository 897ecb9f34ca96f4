/*
 * Defines the two clock actions; Newtonsoft's StringEnumConverter turns ClockIn into clock_in and
 * ClockOut into clock_out, while 0 and 1 stay the underlying values.
 */
using JsonPropertyOrder = Newtonsoft.Json.JsonPropertyAttribute;
using JsonPropertyName = System.Text.Json.Serialization.JsonPropertyNameAttribute;
using JsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Flexitime.Models
{
    
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Direction
    {
        [System.Runtime.Serialization.EnumMember(Value = @"clock_in")]
        ClockIn = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"clock_out")]
        ClockOut = 1,
    }
}
