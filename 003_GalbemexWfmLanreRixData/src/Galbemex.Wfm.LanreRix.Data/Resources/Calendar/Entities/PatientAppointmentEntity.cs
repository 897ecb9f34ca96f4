/*
 * Holds one patient appointment as plain settable properties: a Start to End time span plus text
 * for system, location, equipment, patient, extra info and type.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Entities;

public sealed class PatientAppointmentEntity
{
    public string System { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public string Location { get; set; }
    public string Equipment { get; set; }
    public string Patient { get; set; }
    public string ExtraInfo { get; set; }
    public string AppointmentType { get; set; }
}
