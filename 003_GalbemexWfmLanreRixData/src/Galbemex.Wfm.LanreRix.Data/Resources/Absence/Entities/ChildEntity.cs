using System;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Absence.Entities;

/// <summary>
/// Holds details on a child.
/// </summary>
public sealed class ChildEntity
{
    /// <summary>
    /// Temp key for the child.
    /// </summary>
    public string Key { get; set; }

    /// <summary>
    /// DateTime for the child's birthday.
    /// </summary>
    public DateTime Birthdate { get; set; }

    /// <summary>
    /// Firstname of the child.
    /// </summary>
    public string Firstname { get; set; }

    /// <summary>
    /// Middlename of the child.
    /// </summary>
    public string Middlename { get; set; }

    /// <summary>
    /// Lastname of the child.
    /// </summary>
    public string Lastname { get; set; }
}
