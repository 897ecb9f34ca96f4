/*
 * Shape of one availability registration: date, type, status and a free-text comment.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Availability.Entities.V1;

public sealed class AvailabilityRequestEntity
{
    public DateTime Date { get; set; }
    public string Type { get; set; }
    public string Status { get; set; }
    public string Comment { get; set; }
}
