/*
 * Holds one task assignment with a code, a description and a Start to End span. The null!
 * initialisers only silence nullable warnings, so Code and Description stay null until set.
 */
using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Calendar.Entities;

public sealed class TaskAssignmentEntity
{
    public string Code { get; set; } = null!;

    public string Description { get; set; } = null!;

    public DateTime Start { get; set; }

    public DateTime End { get; set; }
}
