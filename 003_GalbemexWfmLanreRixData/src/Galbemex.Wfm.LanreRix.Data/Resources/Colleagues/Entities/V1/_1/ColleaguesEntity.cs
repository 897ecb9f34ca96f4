/*
 * One colleague row as read from JSON: first, middle, nick and last name plus mobile and work
 * phone, all plain strings that stay null when absent.
 */
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Colleagues.Entities.V1._1;

public sealed class ColleaguesEntity
{
    [JsonProperty("firstName")]
    public string FirstName { get; set; }

    [JsonProperty("middleName")]
    public string MiddleName { get; set; }

    [JsonProperty("nickName")]
    public string NickName { get; set; }

    [JsonProperty("lastName")]
    public string LastName { get; set; }

    [JsonProperty("mobilePhone")]
    public string MobilePhone { get; set; }

    [JsonProperty("workPhone")]
    public string WorkPhone { get; set; }
}
