namespace LanreRix.UI.Pages.Calendar.Models;

/// <summary>
///     What a new absence request starts with: the user's department and, from the day view, the selected date.
/// </summary>
public sealed class AbsenceRequestDefaultValues
{
    public string? DepartmentCode { get; init; }

    public DateTime? Start { get; init; }
}
