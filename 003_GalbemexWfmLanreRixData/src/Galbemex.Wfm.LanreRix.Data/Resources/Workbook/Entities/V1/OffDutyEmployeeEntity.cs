/*
 * Maps one off-duty employee record for GetOffDutyEmployeesAsync, with each property bound to a
 * fixed camelCase JSON name through Newtonsoft's JsonProperty. It pairs the off-duty shift key,
 * department, deputy flag and display date with the name and presence fields also found on
 * EmployeeEntity, plus a list of AvailabilityEntity.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Workbook.Entities.V1;

public sealed class OffDutyEmployeeEntity
{
    [JsonProperty("offDutyShiftKey")]
    public string OffDutyShiftKey { get; set; }

    [JsonProperty("department")]
    public Department Department { get; set; }

    [JsonProperty("isDeputy")]
    public bool IsDeputy { get; set; }

    [JsonProperty("displayDate")]
    public DateTime DisplayDate { get; set; }

    [JsonProperty("employeeKey")]
    public string EmployeeKey { get; set; }

    [JsonProperty("firstName")]
    public string FirstName { get; set; }

    [JsonProperty("middleName")]
    public string MiddleName { get; set; }

    [JsonProperty("lastName")]
    public string LastName { get; set; }

    [JsonProperty("initials")]
    public string Initials { get; set; }

    /// <summary>
    /// The JSON name is nickName with a capital N, while the property is Nickname.
    /// </summary>
    [JsonProperty("nickName")]
    public string Nickname { get; set; }

    [JsonProperty("presence")]
    public string Presence { get; set; }

    [JsonProperty("availability")]
    public List<AvailabilityEntity> Availability { get; set; }
}
